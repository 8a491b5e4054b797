/*
 * Applies the season stored under GPSeason when the scene starts: it sets the matching skybox and
 * leaves only one SeasonsObject entry active. changeSeason maps an index in the six-entry season
 * table to a skybox material. Update lets the 1 and 2 keys step that index down and up, clamped to
 * 0 through 5.
 */
using UnityEngine;

public class SceneManager : MonoBehaviour {

	public GameObject[] SeasonsObject;

	/// <summary>
	/// Day and dusk pairs for spring, snow and autumn, indexed 0 to 5. The index field holds the
	/// position currently shown.
	/// </summary>
	string[] season;
	int index;

	string mySeason;
	public Material ground,trees,ground_rocks,side_rocks,water_rocks,flowers;
	public Texture2D spring_Ground,spring_Trees,spring_ground_rocks,spring_side_rocks,spring_water_rocks,spring_flowers;
	public Texture2D snow_Ground,snow_Trees,snow_ground_rocks,snow_side_rocks,snow_water_rocks,snow_flowers;
	public Texture2D autumn_Ground,autumn_Trees,autumn_ground_rocks,autumn_side_rocks,autumn_water_rocks,autumn_flowers;
	
	public Material currentSkybox, spring,spring_dusk,snow,snow_dusk,autumn,autumn_dusk;

	public Light directionalLightObj;
	public Color32 DirectionLightColor_SpringDay,DirectionLightColor_SpringDust,DirectionLightColor_SnowDay,DirectionLightColor_SnowDust,DirectionLightColor_AutumnDay,DirectionLightColor_AutumnDust;

	public ParticleSystem SnowEffect;

	// Use this for initialization
	void Start () {

		season = new string[6];
		season [0] = "spring";
		season [1] = "spring_dusk";
		season [2] = "snow";
		season [3] = "snow_dusk";
		season [4] = "autumn";
		season [5] = "autumn_dusk";

		// If GPSeason is unset or matches none of the three names, the skybox and objects are left
		// unchanged and index stays 0.
		if (PlayerPrefs.GetString ("GPSeason").Equals ("Spring"))
		{
			mySeason = season[0];
			changeSeason(0);
			for(int i=0;i<SeasonsObject.Length;i++)
			{
				SeasonsObject[i].SetActive(false);
			}
			SeasonsObject[0].SetActive(true);
		}
		else if (PlayerPrefs.GetString ("GPSeason").Equals ("Snow"))
		{
			mySeason = season[2];
			changeSeason(2);
			for(int i=0;i<SeasonsObject.Length;i++)
			{
				SeasonsObject[i].SetActive(false);
			}
			SeasonsObject[1].SetActive(true);		
		}
		else if (PlayerPrefs.GetString ("GPSeason").Equals ("Autumn"))
		{
			// Autumn starts at index 5, its dusk entry, while spring and snow start at their day
			// entries, 0 and 2.
			mySeason = season[5];
			changeSeason(5);
			for(int i=0;i<SeasonsObject.Length;i++)
			{
				SeasonsObject[i].SetActive(false);
			}
			SeasonsObject[2].SetActive(true);	
		}
	}
	void changeSeason(int indexer)
	{
		// An index outside 0 to 5 throws on this array read.
		mySeason = season [indexer];
		index = indexer;

		if (mySeason.Equals ("spring")) {
			
			RenderSettings.skybox = spring;
			
		} else if (mySeason.Equals ("spring_dusk")) {
			
			RenderSettings.skybox = spring_dusk;		
			
		} else if (mySeason.Equals ("snow")) {
			
			RenderSettings.skybox = snow;
		
		} else if (mySeason.Equals ("snow_dusk")) {
			
			RenderSettings.skybox = snow_dusk;		
			
		} else if (mySeason.Equals ("autumn")) {
			
			RenderSettings.skybox = autumn;
			
		} else if (mySeason.Equals ("autumn_dusk")) {
			
			RenderSettings.skybox = autumn_dusk;
		}
	}

	// Update is called once per frame
	void Update () {

		if (Input.GetKeyUp (KeyCode.Alpha1)) {
		
			// Pressing 1 at index 0 gives -1, which is clamped back to 0, so the first skybox is
			// applied again.
			if(index < season.Length )
			{
				index--;
			
				if(index<0)
				{
					index = 0;
				}		
			}
		
			changeSeason(index);
		} 
		else if (Input.GetKeyUp (KeyCode.Alpha2)) {	
			
			// Pressing 2 at index 5 gives 6, which is clamped to 5.
			if(index < season.Length)
			{
				index++;
				
				if(index > season.Length-1)
				{
					index = 5;
				}		
			}
			
			changeSeason(index);		
		}
	}
}
