/*
 * A Unity component whose Start and Update callbacks have empty bodies.
 */
using UnityEngine;

public class BongDaMatchResult : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
