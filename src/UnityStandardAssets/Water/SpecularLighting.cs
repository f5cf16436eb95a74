/*
 * Each frame copies the specular light's forward direction into the water's shared material as
 * _WorldLightDir.
 */
using UnityEngine;


namespace UnityStandardAssets.Water
{
	[RequireComponent (typeof(WaterBase))]
	[ExecuteInEditMode]
	public class SpecularLighting : MonoBehaviour
	{
		public Transform specularLight;

		private WaterBase m_WaterBase;


		public void Start ()
		{
			m_WaterBase = (WaterBase)gameObject.GetComponent (typeof(WaterBase));
		}

		public void Update ()
		{
			// Fetched again when the cached reference is empty, so Update still works if Start has
			// not run.
			if (!m_WaterBase) {
				m_WaterBase = (WaterBase)gameObject.GetComponent (typeof(WaterBase));
			}

			if (specularLight && m_WaterBase.sharedMaterial) {
				m_WaterBase.sharedMaterial.SetVector ("_WorldLightDir", specularLight.forward);
			}
		}
	}
}
