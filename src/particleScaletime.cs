/*
 * Component with no fields and an Update method that has an empty body.
 */
using UnityEngine;

public class particleScaletime : MonoBehaviour
{
    void Update()
    {
    }
}
