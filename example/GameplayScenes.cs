// The example's gameplay scenes as placeholder objects wired into the game's scripts: time, trial
// and radar races through three checkpoints (checkpoint1..3) and the three free rides. The values
// (positions, time limits, minimum speeds) are the example's own, set below.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class GameplayScenes
	{
		/// <summary>The spawn point, then the three checkpoints; also the trial's respawn points.</summary>
		static readonly Vector3[] Points = { Vector3.zero, new Vector3(0f, 0f, 100f), new Vector3(100f, 0f, 200f), new Vector3(0f, 0f, 300f) };

		public static void Register()
		{
			for (int i = 1; i <= 6; i++)
			{
				int n = i;
				Player.Scenes["trialRacingGameplay" + n] = () => TrialRace(n);
				if (n == 6)
					break;
				Player.Scenes["timeRacingGameplay" + n] = () => TimeRace(n);
				Player.Scenes["radarRacingGameplay" + n] = () => RadarRace(n);
			}
			Player.Scenes["freeRideGameplay"] = () => Gameplay(false);
			Player.Scenes["freeRideStuntmapGameplay"] = () => Gameplay(true);
			Player.Scenes["freeRideSkateparkGameplay"] = () => Gameplay(true);
		}

		/// <summary>Limit 45 + 15n seconds; a second chance adds 15.</summary>
		static void TimeRace(int n)
		{
			var r = (TimeRacingGameplayDirector)Race(n, false, typeof(TimeRacingGameplayDirector), typeof(TimeRaceCheckpointBehavior), typeof(TimeRacingPointerBehavior), typeof(TimeRacingLocalizator));
			r.maxRaceTime = (45 + 15 * n) * 1000;
			r.raceTimeOnTheTop = 15000;
			r.missionFailedContainer.SetActive(false);
			var l = UnityEngine.Object.FindObjectOfType<TimeRacingLocalizator>();
			l.description2Seconds = 45 + 15 * n;
			l.continueAfterFailSecondsAmount = 15;
		}

		/// <summary>No time limit; a respawn puts the car at the start of its leg.</summary>
		static void TrialRace(int n)
		{
			var r = (TrialRacingGameplayDirector)Race(n, false, typeof(TrialRacingGameplayDirector), typeof(TrialRacingCheckpointBehavior), typeof(PointerBehavior), typeof(TrialRacingLocalizator));
			r.respawnPoints = Points.Take(3).ToArray();
			r.respawnRotations = new[] { Vector3.zero, new Vector3(0f, 45f, 0f), new Vector3(0f, 315f, 0f) };
			r.crossPromotionButton.SetActive(false);
		}

		/// <summary>Damage off; the speeds at the checkpoints must add up to 150 + 50n km/h.</summary>
		static void RadarRace(int n)
		{
			var r = (RadarRacingGameplayDirector)Race(n, true, typeof(RadarRacingGameplayDirector), typeof(RadarRacingCheckpointBehavior), typeof(PointerBehavior), null);
			r.minimumTotalSpeedToWin = 150 + 50 * n;
			r.missionFailedContainer.SetActive(false);
			r.mainQuestPlusSpeedText.gameObject.SetActive(false);
		}

		/// <summary>Race n: checkpoints with their script and green arrow, the car's pointer, the
		/// gameplay objects, the director (mission n - 1) and its localizator (title n).</summary>
		static MonoBehaviour Race(int n, bool noDamage, Type director, Type checkpoint, Type pointer, Type localizator)
		{
			var checkpoints = new GameObject[3];
			for (int i = 0; i < 3; i++)
			{
				checkpoints[i] = Wire.Add<Collider>("checkpoint" + (i + 1)).gameObject;
				checkpoints[i].transform.position = Points[i + 1];
			}
			for (int i = 0; i < 3; i++)
			{
				dynamic c = checkpoints[i].AddComponent(checkpoint);
				c.thisCheckpointNum = i;
				if (i < 2)
				{
					c.greenArrow = Wire.Child("greenArrow", checkpoints[i].transform);
					c.greenArrowPointTo = checkpoints[i + 1];
				}
			}
			var menus = Gameplay(noDamage, checkpoints, pointer);
			dynamic r = Wire.Child(director.Name).AddComponent(director);
			r.checkpoints = checkpoints;
			r.thisMissionNum = n - 1;
			r.speedometrContainer = menus.speedometrContainer;
			r.controlsContainer = menus.controlsContainer;
			Wire.Fill(r);
			foreach (var text in new Text[] { r.briefingBestResultText, r.briefingTrysText })
				text.transform.SetParent(menus.briefingContainer.transform);
			Group(r.transform, "mainQuest");
			Group(r.transform, "missionFailed", "continueAfterFail");
			Group(r.transform, "missionComplete", "dropFewSeconds", "crossPromotion");
			r.mainQuestContainer.SetActive(false);
			r.missionCompleteContainer.SetActive(false);
			r.missionCompleteBestResultText.SetActive(false);
			if (localizator != null)
			{
				dynamic l = Wire.Child(localizator.Name).AddComponent(localizator);
				l.titleNumber = n;
				Wire.Fill(l);
				foreach (var field in localizator.GetFields().Where(f => f.FieldType == typeof(Text)))
					((Text)field.GetValue(l)).text = field.Name;
			}
			return r;
		}

		/// <summary>What every gameplay scene has: analytics, sounds, sharing, social links, tuning, the gameplay
		/// director with the four car prefabs, and the game menus with the speedometer and ads on. A
		/// race starts at its briefing and gets the car's green arrow pointing at the checkpoints;
		/// a free ride starts driving.</summary>
		static GameMenusDirectorScript Gameplay(bool noDamage, GameObject[] checkpoints = null, Type pointer = null)
		{
			MenuScenes.SceneScripts();
			Wire.Add<Ta4kaTuning>("Ta4kaTuning");
			var d = Wire.Add<GameplayDirector>("GameplayDirector");
			d.shesterkaPrefab = Car("shesterka", false);
			d.shesterkaNoDamagePrefab = Car("shesterkaNoDamage", false);
			d.prioraPrefab = Car("priora", true);
			d.prioraNoDamagePrefab = Car("prioraNoDamage", true);
			d.spawnPoint = Wire.Child("spawnPoint");
			d.mainCameraAnchor = Wire.Child("mainCameraAnchor");
			d.turnOffDamage = noDamage;
			if (checkpoints != null)
			{
				d.greenArrow = Wire.Child("greenArrow");
				dynamic p = d.greenArrow.AddComponent(pointer);
				p.targets = checkpoints;
			}

			var m = Wire.Add<GameMenusDirectorScript>("GameMenusDirectorScript");
			m.showInGameAds = true;
			m.speedometrContainer = Wire.Child("speedometrContainer", m.transform);
			Wire.Fill(Wire.Add<GUISpeedometrBehavior>("GUISpeedometrBehavior", m.speedometrContainer.transform));
			m.adNotifierContainer = Wire.Child("adNotifierContainer", m.transform);
			m.adNotifierIndicator = Wire.Add<Image>("adNotifierIndicator", m.adNotifierContainer.transform);
			m.adNotifierIndicator.rectTransform.sizeDelta = new Vector2(240f, 20f);
			Wire.Fill(m);
			Group(m.transform, "cash");
			Group(m.transform, "adNotifier");
			foreach (var g in new[] { m.prizeBox, m.prize1, m.prize2, m.prize3, m.prize4, m.prize5, m.prize6 })
				g.transform.SetParent(m.surprizeContainer.transform);
			foreach (var g in new[] { m.loadingContainer, m.pauseMenuContainer, m.inappShopContainer, m.cashContainer, m.adNotifierContainer,
				m.surprizeContainer, m.respawnNeedToWatchAdImage, m.socialButtonsContainer, m.controlsHitsContainer,
				m.prize1, m.prize2, m.prize3, m.prize4, m.prize5, m.prize6 })
				g.SetActive(false);
			foreach (var g in checkpoints != null ? new[] { m.controlsContainer, m.speedometrContainer } : new[] { m.briefingContainer })
				g.SetActive(false);
			return m;
		}

		/// <summary>A car prefab: the tuned parts, its Base collider, FPView, the vehicle's
		/// components and the scripts that drive it and read its speed.</summary>
		static Transform Car(string name, bool priora)
		{
			var car = Cars.Build(name, priora);
			Wire.Add<Collider>("Base", car.transform);
			Wire.Child("FPView", car.transform);
			car.AddComponent<EVP.VehicleController>();
			car.AddComponent<EVP.VehicleAudio>();
			car.AddComponent<EVP.VehicleDamage>();
			car.AddComponent<DriveControllerScript>();
			car.AddComponent<CarSpeedometrBehavior>();
			return Player.Prefab(car).transform;
		}

		/// <summary>Moves the script's placeholders whose names start with prefix or one of more under
		/// its prefix + "Container", when it has one.</summary>
		static void Group(Transform t, string prefix, params string[] more)
		{
			var children = Enumerable.Range(0, t.childCount).Select(t.GetChild).ToArray();
			var box = children.FirstOrDefault(c => c.name == prefix + "Container");
			if (box != null)
				foreach (var c in children.Where(c => c != box && more.Append(prefix).Any(c.name.StartsWith)))
					c.SetParent(box);
		}
	}
}
