// A car as a placeholder hierarchy: the parts and materials that Ta4kaTuning finds by name (body,
// glass, lamps, four visual wheels with five rims each, four WheelColliders). No meshes or art.
// Untuned, a car shows Rim1 and its suspension travels 0.18, as the first pick of each gives.
using UnityEngine;

namespace Example
{
	public static class Cars
	{
		/// <summary>The rim material of Rim1 to Rim5, as Ta4kaTuning.TuneWheelsColor matches them.</summary>
		static readonly string[] Rims = { "LP_Rims05", "LP_Rims04", "LP_Rims08", "LP_Rims01", "LP_Rims03" };

		/// <summary>The car named name: the first car's body is "minibus" (material minibus1), the
		/// Priora's "Lada_2170_Priora" (material glossy); each also carries a second material.</summary>
		public static GameObject Build(string name, bool priora)
		{
			var car = new GameObject(name);
			if (priora)
				Part("Lada_2170_Priora", car.transform, "glossy", "chrome");
			else
				Part("minibus", car.transform, "minibus1", "chrome");
			Part("glass", car.transform, "glass");
			Part("headlights_back", car.transform, "headlights");
			Part("headlights_rear", car.transform, "headlights");
			foreach (string side in new[] { "Left_Front", "Left_Rear", "Right_Front", "Right_Rear" })
			{
				var wheel = Wire.Child(side, car.transform);
				for (int i = 0; i < Rims.Length; i++)
					Part("Rim" + (i + 1), wheel.transform, Rims[i], "tyre").gameObject.SetActive(i == 0);
			}
			foreach (string wheel in new[] { "WheelFL", "WheelFR", "WheelRL", "WheelRR" })
				Wire.Add<WheelCollider>(wheel, car.transform).suspensionDistance = 0.18f;
			return car;
		}

		static MeshRenderer Part(string name, Transform parent, params string[] materials)
		{
			var part = Wire.Add<MeshRenderer>(name, parent);
			part.sharedMaterials = System.Array.ConvertAll(materials, m => new Material(m));
			return part;
		}
	}
}
