// Stand-ins for Unity's image effects GlowEffect and TwirlEffect (outside code, a renderer's part):
// the game only switches them on and off.
using UnityEngine;

public class GlowEffect : MonoBehaviour { }

public class TwirlEffect : MonoBehaviour { }
