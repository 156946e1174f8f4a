using UnityEngine;

namespace Gameplay
{
    /// <summary>
    /// Sets the tint and brightness of the colour shader on this object's renderer material.
    /// </summary>
    public class BrightnessShaderValue : MonoBehaviour
    {
        public void SetMaterialColorValue(Color color)
        {
            GetComponent<Renderer>().material.SetColor("_Color", color);
        }

        public void SetMaterialBrightnessValue(float value)
        {
            GetComponent<Renderer>().material.SetFloat("_Brightness", value);
        }
    }
}
