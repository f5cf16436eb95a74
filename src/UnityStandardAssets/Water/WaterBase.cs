using UnityEngine;

namespace UnityStandardAssets.Water
{
	/// <summary>
	/// Holds the water material that Displace, GerstnerDisplace and SpecularLighting work with.
	/// </summary>
	[ExecuteInEditMode]
	public class WaterBase : MonoBehaviour
	{
		public Material sharedMaterial;
	}
}
