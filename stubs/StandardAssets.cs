// Stand-in for the Standard Assets first-person controller: the scripts only switch it on and off.
using UnityEngine;

public class FPSInputController : MonoBehaviour { }
public class CharacterMotor : MonoBehaviour { }
