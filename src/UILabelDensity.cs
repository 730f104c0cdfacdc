/*
 * If Density is set, Awake writes DensityValue into this object's UILabel mDensity.
 */
using UnityEngine;

public class UILabelDensity : MonoBehaviour 
{
    public bool Density;
    public float DensityValue = 0.5f;

    void Awake()
    {
        if (this.Density)
        {
            this.GetComponent<UILabel>().mDensity = this.DensityValue;
        }
    }
}
