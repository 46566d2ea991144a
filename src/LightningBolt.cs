/*
 * Gives each bolt's shader a random start seed between 0 and 1000, so separate bolts do not look
 * alike.
 */
using UnityEngine;

public class LightningBolt : MonoBehaviour
{
    void Start()
    {
        var result = GetComponent<Renderer>().material;
        result.SetFloat("_StartSeed", Random.value * 1000);
        GetComponent<Renderer>().material = result;
    }

    void Update()
    {
    }
}
