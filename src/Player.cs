/*
 * Only holds the forward speed, which Scene and Program set.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public float forwardSpeed;
}
