/*
 * Switches the global water displacement shader keywords so they follow whether this component is
 * enabled.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
	[ExecuteInEditMode]
	[RequireComponent (typeof(WaterBase))]
	public class Displace : MonoBehaviour
	{
		public void Awake ()
		{
			// Awake applies the current state at once, so a component that starts disabled still
			// sets the OFF keyword.
			if (enabled) {
				OnEnable ();
			} else {
				OnDisable ();
			}
		}

		public void OnEnable ()
		{
			Shader.EnableKeyword ("WATER_VERTEX_DISPLACEMENT_ON");
			Shader.DisableKeyword ("WATER_VERTEX_DISPLACEMENT_OFF");
		}

		public void OnDisable ()
		{
			// These keywords are global and affect every shader using them.
			Shader.EnableKeyword ("WATER_VERTEX_DISPLACEMENT_OFF");
			Shader.DisableKeyword ("WATER_VERTEX_DISPLACEMENT_ON");
		}
	}
	[ExecuteInEditMode]
	[RequireComponent (typeof(WaterBase))]
	public class GerstnerDisplace : Displace
	{
	}
}
