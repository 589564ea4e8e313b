/*
 * Scrolls the material's main texture sideways every frame to animate water.
 */
using UnityEngine;

public class WaterEffectBehaviour : MonoBehaviour
{
    public float speedWater = 1;

    // Use this for initialization
    void Start()
    {
        // The inspector value is in thousandths: 1 becomes 0.001 UV units per frame, so scrolling
        // speed depends on the frame rate.
        speedWater = speedWater / 1000f;
    }

    // Update is called once per frame
    void Update()
    {
        float offset = this.GetComponent<Renderer>().material.GetTextureOffset("_MainTex").x + speedWater;
        this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
        // Returns the offset to zero once it passes 30, which keeps the value bounded.
        if (this.GetComponent<Renderer>().material.mainTextureOffset.x > 30)
            this.GetComponent<Renderer>().material.SetTextureOffset("_MainTex", Vector2.zero);
    }
}
