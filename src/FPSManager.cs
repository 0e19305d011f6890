/*
 * Requests a target frame rate of 60 fps as soon as the component awakes.
 */
using UnityEngine;

public class FPSManager : MonoBehaviour
{
    void Awake()
    {
        Application.targetFrameRate = 60;
    }
}
