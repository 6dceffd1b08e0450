/*
 * An empty MonoBehaviour; its Start and Update do nothing.
 */
using UnityEngine;

public class PlayerCore : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
