/*
 * Applies a car's saved customisation from PlayerPrefs to its object hierarchy: which rim mesh
 * each wheel shows, how far the front and rear WheelColliders' suspension travels, and the rim,
 * body, glass and headlamp material colours. TuneThisCar runs the rim, suspension, rim colour and
 * body colour steps in that order, while the glass and headlamp methods are called separately.
 * Each step finds its objects by name through the recursive Search and reads a stored index, which
 * is 0 when the key was never saved. It then maps that index through a switch or through
 * GetFirstColor/GetSecondColor. The isPriora flag selects a second set of keys and, for the body,
 * a different mesh and material.
 */
using UnityEngine;
using UnityEngine.UI;

public class Ta4kaTuning : MonoBehaviour
{
	//-- TUNING
	public static float FORCE_CURVE_SHAPE_START = 0.5f;
	/// <summary>
	/// Each tuning parameter has a START constant and a STEP constant of the same name. They are
	/// public static and not readonly, so a change made at runtime is shared by every instance.
	/// </summary>
	public static float MAX_DRIVE_FORCE_START = 3500f;
	public static float MAX_SPEED_FORWARD_START = 30f;
	public static float MAX_BRAKE_FORCE_START = 3000f;
	public static float TC_START = 0.1f;
	public static float ABS_START = 0.1f;
	public static float ESP_START = 0.1f;

	public static float FORCE_CURVE_SHAPE_STEP = 0.04f;
	public static float MAX_DRIVE_FORCE_STEP = 333.33334f;
	public static float MAX_SPEED_FORWARD_STEP = 4.8f;
	public static float MAX_BRAKE_FORCE_STEP = 777.7778f;
	public static float TC_STEP = 0.1f;
	public static float ABS_STEP = 0.1f;
	public static float ESP_STEP = 0.1f;

	//-- TUNING

	public static Ta4kaTuning Instance { get; private set; }
	
	/// <summary>
	/// The car must contain children named Left_Front, Left_Rear, Right_Front, Right_Rear and
	/// WheelFL/FR/RL/RR, plus the body mesh. Every step uses its Search result without a null
	/// check.
	/// </summary>
	public void TuneThisCar(Transform theCar, bool isPriora)
	{
		TuneRims(theCar, isPriora);
		TuneFrontDamp(theCar, isPriora);
		TuneBackDamp(theCar, isPriora);
		TuneWheelsColor(theCar, isPriora);
		TuneBodyColor(theCar, isPriora);
	}

	public void TuneRims(Transform theCar, bool isPriora)
	{
		Transform leftFrontWheel = Search(theCar, "Left_Front");
		Transform leftBackWheel = Search (theCar, "Left_Rear");
		Transform rightFrontWheel = Search (theCar, "Right_Front");
		Transform rightBackWheel = Search (theCar, "Right_Rear");

		Transform leftFrontWheel_Meshes, leftBackWheel_Meshes, rightFrontWheel_Meshes, rightBackWheel_Meshes;
		// Hides Rim1 to Rim5 on all four wheels first, so that exactly one rim is visible
		// afterwards. Every wheel must have all five children, or Search returns null and the
		// SetActive call throws.
		for (int i = 1; i < 6; i++)
		{
			leftFrontWheel_Meshes = Search (leftFrontWheel, "Rim" + i);
			leftBackWheel_Meshes = Search (leftBackWheel, "Rim" + i);
			rightFrontWheel_Meshes = Search (rightFrontWheel, "Rim" + i);
			rightBackWheel_Meshes = Search (rightBackWheel, "Rim" + i);

			leftFrontWheel_Meshes.gameObject.SetActive (false);
			leftBackWheel_Meshes.gameObject.SetActive (false);
			rightFrontWheel_Meshes.gameObject.SetActive (false);
			rightBackWheel_Meshes.gameObject.SetActive (false);
		}

		int wheelNumber = 0;
		if (isPriora)
		{
			wheelNumber = PlayerPrefs.GetInt("pickedWheelPriora");
		}
		else
		{
			wheelNumber = PlayerPrefs.GetInt("pickedWheel");
		}

		// The stored index is zero-based while the child names start at 1, so a saved index of 2
		// shows Rim3. The index is expected in 0 to 4, matching the five rims hidden above.
		leftFrontWheel_Meshes = Search (leftFrontWheel, "Rim" + (wheelNumber + 1));
		leftBackWheel_Meshes = Search (leftBackWheel, "Rim" + (wheelNumber + 1));
		rightFrontWheel_Meshes = Search (rightFrontWheel, "Rim" + (wheelNumber + 1));
		rightBackWheel_Meshes = Search (rightBackWheel, "Rim" + (wheelNumber + 1));

		leftFrontWheel_Meshes.gameObject.SetActive (true);
		leftBackWheel_Meshes.gameObject.SetActive (true);
		rightFrontWheel_Meshes.gameObject.SetActive (true);
		rightBackWheel_Meshes.gameObject.SetActive (true);
	}

	public void TuneFrontDamp(Transform theCar, bool isPriora)
	{
		Transform leftFrontWheel = Search(theCar, "WheelFL");
		Transform rightFrontWheel = Search (theCar, "WheelFR");

		// Assumes WheelFL and WheelFR carry WheelCollider components. These objects are separate
		// from the Left_Front/Right_Front visual wheels used for the rims.
		WheelCollider leftFrontCollider = leftFrontWheel.GetComponent<WheelCollider> ();
		WheelCollider rightFrontCollider = rightFrontWheel.GetComponent<WheelCollider> ();

		int dampNumber = 0;
		if (isPriora)
		{
			dampNumber = PlayerPrefs.GetInt ("pickedFrontDampPriora");
		}
		else
		{
			dampNumber = PlayerPrefs.GetInt ("pickedFrontDamp");
		}

		float suspensionDistance = 0f;

		// A higher index gives less suspension travel. Index 0 gives 0.18, each step up to index 3
		// removes 0.045, and index 4 gives 0.01. An index outside 0 to 4 leaves the distance at 0.
		switch (dampNumber)
		{
		case 0:
			suspensionDistance = 0.18f;
			break;

		case 1:
			suspensionDistance = 0.135f;
			break;

		case 2:
			suspensionDistance = 0.09f;
			break;

		case 3:
			suspensionDistance = 0.045f;
			break;

		case 4:
			suspensionDistance = 0.01f;
			break;
		}

		leftFrontCollider.suspensionDistance = suspensionDistance;
		rightFrontCollider.suspensionDistance = suspensionDistance;
		
	}

	/// <summary>
	/// Uses the same index-to-travel table as TuneFrontDamp, applied to the rear colliders with
	/// their own saved keys.
	/// </summary>
	public void TuneBackDamp(Transform theCar, bool isPriora)
	{
		Transform leftBackWheel = Search(theCar, "WheelRL");
		Transform rightBackWheel = Search (theCar, "WheelRR");
		
		WheelCollider leftBackCollider = leftBackWheel.GetComponent<WheelCollider> ();
		WheelCollider rightBackCollider = rightBackWheel.GetComponent<WheelCollider> ();
		
		int dampNumber = 0;
		if (isPriora)
		{
			dampNumber = PlayerPrefs.GetInt ("pickedBackDampPriora");
		}
		else
		{
			dampNumber = PlayerPrefs.GetInt ("pickedBackDamp");
		}

		float suspensionDistance = 0f;
		
		switch (dampNumber)
		{
		case 0:
			suspensionDistance = 0.18f;
			break;
			
		case 1:
			suspensionDistance = 0.135f;
			break;
			
		case 2:
			suspensionDistance = 0.09f;
			break;
			
		case 3:
			suspensionDistance = 0.045f;
			break;
			
		case 4:
			suspensionDistance = 0.01f;
			break;
		}

		leftBackCollider.suspensionDistance = suspensionDistance;
		rightBackCollider.suspensionDistance = suspensionDistance;
	}

	/// <summary>
	/// TuneThisCar does not call this. The base colour and the emission both take GetFirstColor of
	/// the same saved index, and only the material whose instance name matches is changed.
	/// </summary>
	public void TuneGlassColor(Transform theCar)
	{
		Transform glass = Search(theCar, "glass");
		
		MeshRenderer glassMeshRender = glass.GetComponent<MeshRenderer>();
		
		// Renderer.materials returns per-renderer material instances whose names end in "
		// (Instance)". That is why the name comparisons include the suffix, and why the colour
		// change affects only this car.
		foreach (var theMat in glassMeshRender.materials)
		{
			if (theMat.name == "glass (Instance)")
			{
				theMat.SetColor("_Color", GetFirstColor(PlayerPrefs.GetInt("pickedGlassColor")));
				theMat.SetColor("_Emission", GetFirstColor(PlayerPrefs.GetInt("pickedGlassColor")));
			}
		}
	}

	public void TuneWheelsColor(Transform theCar, bool isPriora)
	{
		Transform leftFrontWheel = Search(theCar, "Left_Front");
		Transform leftBackWheel = Search(theCar, "Left_Rear");
		Transform rightFrontWheel = Search(theCar, "Right_Front");
		Transform rightBackWheel = Search(theCar, "Right_Rear");

		// Reads the same rim index as TuneRims, so it colours the rim that TuneRims left visible.
		int wheelNumber = 0;
		if (isPriora)
		{
			wheelNumber = PlayerPrefs.GetInt("pickedWheelPriora");
		}
		else
		{
			wheelNumber = PlayerPrefs.GetInt("pickedWheel");
		}

		Transform leftFrontWheel_Meshes = Search(leftFrontWheel, "Rim" + (wheelNumber + 1));
		Transform leftBackWheel_Meshes = Search(leftBackWheel, "Rim" + (wheelNumber + 1));
		Transform rightFrontWheel_Meshes = Search(rightFrontWheel, "Rim" + (wheelNumber + 1));
		Transform rightBackWheel_Meshes = Search(rightBackWheel, "Rim" + (wheelNumber + 1));
		
		MeshRenderer leftFrontMeshRender = leftFrontWheel_Meshes.GetComponent<MeshRenderer>();
		MeshRenderer leftBackMeshRender = leftBackWheel_Meshes.GetComponent<MeshRenderer>();
		MeshRenderer rightFrontMeshRender = rightFrontWheel_Meshes.GetComponent<MeshRenderer>();
		MeshRenderer rightBackMeshRender = rightBackWheel_Meshes.GetComponent<MeshRenderer>();

		string rimMatName = string.Empty;

		// Each rim mesh uses a different material, so the rim index decides which material name
		// gets recoloured. Other materials on the same renderer keep their colours.
		switch(wheelNumber)
		{
		case 0:
			rimMatName = "LP_Rims05 (Instance)";
			break;
			
		case 1:
			rimMatName = "LP_Rims04 (Instance)";
			break;
			
		case 2:
			rimMatName = "LP_Rims08 (Instance)";
			break;
			
		case 3:
			rimMatName = "LP_Rims01 (Instance)";
			break;
			
		case 4:
			rimMatName = "LP_Rims03 (Instance)";
			break;
		}

		int colorNumber = 0;
		if (isPriora)
		{
			colorNumber = PlayerPrefs.GetInt("pickedWheelsColorPriora");
		}
		else
		{
			colorNumber = PlayerPrefs.GetInt("pickedWheelsColor");
		}

		// The same match-and-set is repeated for each of the four wheels. For index 1 the emission
		// is a dark grey while the base is black; for every other index the two colours are equal.
		foreach (var theMat in leftFrontMeshRender.materials)
		{
			if (theMat.name == rimMatName)
			{
				theMat.SetColor("_Color", GetFirstColor(colorNumber));
				theMat.SetColor("_Emission", GetSecondColor(colorNumber));
			}
		}
		
		foreach (var theMat in leftBackMeshRender.materials)
		{
			if (theMat.name == rimMatName)
			{
				theMat.SetColor("_Color", GetFirstColor(colorNumber));
				theMat.SetColor("_Emission", GetSecondColor(colorNumber));
			}
		}
		
		foreach (var theMat in rightFrontMeshRender.materials)
		{
			if (theMat.name == rimMatName)
			{
				theMat.SetColor("_Color", GetFirstColor(colorNumber));
				theMat.SetColor("_Emission", GetSecondColor(colorNumber));
			}
		}
		
		foreach (var theMat in rightBackMeshRender.materials)
		{
			if (theMat.name == rimMatName)
			{
				theMat.SetColor("_Color", GetFirstColor(colorNumber));
				theMat.SetColor("_Emission", GetSecondColor(colorNumber));
			}
		}
	}

	public void TuneBodyColor(Transform theCar, bool isPriora)
	{
		// isPriora picks both the mesh object to search for and the material name to match below.
		Transform body = Search(theCar,  isPriora ? "Lada_2170_Priora" : "minibus");
		
		MeshRenderer bodyMeshRender = body.GetComponent<MeshRenderer>();

		foreach (var theMat in bodyMeshRender.materials)
		{
			if (theMat.name == (isPriora ? "glossy" : "minibus1") + " (Instance)")
			{
				int colorNumber = 0;
				if (isPriora)
				{
					colorNumber = PlayerPrefs.GetInt ("pickedBodyColorPriora");
				}
				else
				{
					colorNumber = PlayerPrefs.GetInt ("pickedBodyColor");
				}

				// The isPriora material is coloured through Material.color, which writes the
				// shader's main colour. The other body material is set through its "_CarColor"
				// property instead.
				if (isPriora)
				{
					theMat.color = GetFirstColor(colorNumber);
				}
				else
				{
					theMat.SetColor ("_CarColor", GetFirstColor(colorNumber));
				}
			}
		}
	}

	/// <summary>
	/// Searches for "headlights_back" and applies the pickedBackHeadlampsColor index to the base
	/// colour only, with no emission.
	/// </summary>
	public void TuneBackHeadlampsColor(Transform theCar)
	{
		Transform back = Search(theCar, "headlights_back");
		
		MeshRenderer backMeshRender = back.GetComponent<MeshRenderer>();

		foreach (var theMat in backMeshRender.materials)
		{
			if (theMat.name == "headlights (Instance)")
			{
				theMat.SetColor("_Color", GetFirstColor(PlayerPrefs.GetInt("pickedBackHeadlampsColor")));
			}
		}
	}

	public void TuneFrontHeadlampsColor(Transform theCar)
	{
		Transform front = Search(theCar, "headlights_rear");
		
		MeshRenderer frontMeshRender = front.GetComponent<MeshRenderer>();

		foreach (var theMat in frontMeshRender.materials)
		{
			if (theMat.name == "headlights (Instance)")
			{
				theMat.SetColor("_Color", GetFirstColor(PlayerPrefs.GetInt("pickedFrontHeadlampsColor")));
			}
		}
	}

	/// <summary>
	/// Maps a saved colour index from 0 to 8 onto a palette. Any index outside that range falls
	/// back to white, the same as index 0.
	/// </summary>
	private Color GetFirstColor(int colorIndex)
	{
		switch(colorIndex)
		{
		case 0:
			return Color.white;
			
		case 1:
			return Color.black;
			
		case 2:
			return new Color(1f, .039f, .86f, 1f);
			
		case 3:
			return Color.cyan;
			
		case 4:
			return Color.green;
			
		case 5:
			return Color.red;
			
		case 6:
			return Color.blue;
			
		case 7:
			return Color.yellow;
			
		case 8:
			return new Color(1, .47f, 0);
			
		default:
			return Color.white;
		}
	}

	/// <summary>
	/// Emission partner of GetFirstColor. Its entries are identical except index 1, which is a dark
	/// grey instead of black.
	/// </summary>
	private Color GetSecondColor(int colorIndex)
	{
		switch(colorIndex)
		{
		case 0:
			return Color.white;
			
		case 1:
			return new Color(.117f, .117f, .117f, 1f);
			
		case 2:
			return new Color(1f, .039f, .86f, 1f);
			
		case 3:
			return Color.cyan;
			
		case 4:
			return Color.green;
			
		case 5:
			return Color.red;
			
		case 6:
			return Color.blue;
			
		case 7:
			return Color.yellow;
			
		case 8:
			return new Color(1, .47f, 0);
			
		default:
			return Color.white;
		}
	}
	
	/// <summary>
	/// Searches depth-first in pre-order: it checks target itself, then each child subtree in
	/// order, and returns the first match. A name that occurs twice therefore resolves to the
	/// earlier branch. Returns null when nothing matches, and target must not be null.
	/// </summary>
	public Transform Search(Transform target, string name)
	{
		if (target.name == name)
			return target;
		
		for (int i = 0; i < target.childCount; ++i)
		{
			Transform found = Search(target.GetChild(i), name);
			if (found != null)
				return found;
		}
		
		return null;
	}

	void Awake()
	{
		// If several instances exist, the one that wakes last becomes Instance.
		Instance = this;
	}
}
