/*
 * An empty MonoBehaviour with no fields and no methods; the game scene's camera carries it.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
}
