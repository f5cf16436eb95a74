/*
 * Scrolls the water surface each frame by writing a wrapped offset into the renderer's shared
 * material, keeping no state of its own.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    [ExecuteInEditMode]
    public class WaterBasic : MonoBehaviour
    {
		// This script is attached to specific water prefabs to move the surface
        private void Update()
        {
            // scroll uvs
            var renderer = GetComponent<Renderer> ();
            // Without a renderer or material the frame is skipped quietly.
            if (!renderer)
				return;
            var sharedMaterial = renderer.sharedMaterial;
            if (!sharedMaterial)
				return;
            var v = sharedMaterial.GetVector("WaveSpeed");
	        var waveScale = sharedMaterial.GetFloat ("_WaveScale");
            
			// Time is divided by 20 to slow the scroll.
			var t = (Time.time/20.0f);
			
            // Mathf.Repeat wraps each offset into [0,1): speed 2, waveScale 0.5 at time 50 gives t
            // 2.5, then 2 × 1.25 = 2.5, so the offset is 0.5.
            var offsetClamped = new Vector4 (Mathf.Repeat(v.x * (t * waveScale), 1.0f),
                                             Mathf.Repeat(v.y * (t * waveScale), 1.0f),
                                             Mathf.Repeat(v.z * (t * waveScale), 1.0f),
                                             Mathf.Repeat(v.w * (t * waveScale), 1.0f)
                                            );

            // The material is shared, so every renderer using it scrolls together.
            sharedMaterial.SetVector("_WaveOffset", offsetClamped);
        }
    }
}
