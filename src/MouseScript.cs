/*
 * A component whose Start, Update and FixedUpdate bodies are all empty, so it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseScript : MonoBehaviour
{
    private void Start()
    {
    }

    private void Update()
    {
    }

    private void FixedUpdate()
    {
    }
}
