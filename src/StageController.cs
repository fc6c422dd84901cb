/*
 * Keeps stage and planet progress across scene loads and stores it in PlayerPrefs as JSON.
 * listStage holds the planet and stage layout that stageNow is picked from. listDataPlanet holds
 * per-map states, which UnlockNextStageOnList and UnlockNextPlanetOnList change before
 * SaveDataPlayer writes them. numDauDo and numDauXanh are saved as plain integers under the heal
 * and mana keys. GoNextStage moves to the next planet after a planet's last stage, and in both
 * cases shows the gameplay win panel after a three-second wait.
 */
using UnityEngine;
using System.Collections;

using UnityEngine.SceneManagement;
using SgLib;


public class StageController : ManualSingletonMonoDontDestroyOnLoad<StageController>
{
    /// <summary>
    /// Per-planet map states, matched by id, saved under KEY.KEY_PLAYER.
    /// </summary>
    public ListDataPlanet listDataPlanet;
    /// <summary>
    /// Planet and stage layout that stageNow is taken from, saved separately under KEY.KEY_PLANET.
    /// </summary>
    public ListLoadStage listStage;
    public Stage stageNow = new Stage();
    [Header("Char List")]
    public ListChar listSaveChar;
    /// <summary>
    /// currentPlanet and currentStage index into listStage, yet enemyControl also passes them as
    /// ids to UnlockNextStageOnList, so a planet's id and position are expected to match.
    /// </summary>
    public int currentPlanet, currentStage, numEnemy, numDauDo, numDauXanh;
    public bool isFirst, isChooseStage, isChoosePlanet, isChoosePlayer;
    [SerializeField]
    string textSave;
    public void GoNextStage()
    {

        // The last stage of a planet wraps to stage 0 of the next planet. With 3 stages,
        // currentStage 2 becomes planet + 1, stage 0. After the last planet, the boss stage stays.
        if (currentStage + 1 == listStage.listPlanet[currentPlanet].listStage.Count)
        {
            Debug.Log("Go in here");
            GamePlayUIMananger.Instance.callSpawn = true;
            if (currentPlanet + 1 < listStage.listPlanet.Count)
            {
                currentStage = 0;
                currentPlanet += 1;
                stageNow = listStage.listPlanet[currentPlanet].listStage[currentStage];
            }
            // On the last stage of the last planet nothing advances, but the win panel still
            // appears after the delay.
            StartCoroutine(DelayLoadSceen());

            // Set even when no further planet exists.
            StageController.Instance.isChoosePlanet = true;
        }
        else
        {
            // Not the last stage: currentStage and stageNow are left unchanged here.
            Debug.Log("Here");
            GamePlayUIMananger.Instance.callSpawn = true;
            StartCoroutine(DelayLoadSceen());
        }
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so a timeScale of 0 holds the panel back until time
    /// resumes.
    /// </summary>
    IEnumerator DelayLoadSceen()
    {
        yield return new WaitForSeconds(3);
        GamePlayUIMananger.Instance.winPanel.SetActive(true);

    }
    /// <summary>
    /// Builds a new list, so adding or removing planets later does not change the source list.
    /// </summary>
    public void GetListFrom(ListLoadStage list)
    {
        listStage = new ListLoadStage();
        listStage.listPlanet = new System.Collections.Generic.List<Planet>();
        foreach (Planet p in list.listPlanet)
        {
            listStage.listPlanet.Add(p);
        }
    }
    public void UnlockNextStageOnList(int idPlanet, int idStage)
    {

        // Stages are matched by id, but the next map is found by position index, which only
        // advances inside the matching planet.
        int index = 0;
        foreach (ListDataMap p in listDataPlanet.listDataPlanet)
        {

            if (p.id == idPlanet)
            {
                
                        foreach (Map s in p.listMap)
                        {


                            if (s.id == idStage)
                            {
                                s.state = State.COMPLETED;
                                // Completing the last map, for example index 2 of 3 maps, hands
                                // over to UnlockNextPlanetOnList instead.
                                if (index + 1 == p.listMap.Count)
                                {
                                    UnlockNextPlanetOnList(idPlanet);
                                }
                                else if (p.listMap[index + 1].state != State.COMPLETED)
                                {
                                    p.listMap[index + 1].state = State.UNLOCKED;
                                }

                            }
                            // Example: with maps of ids 0, 1, 2 and idStage 1, the match happens
                            // at index 1, so map 2 becomes UNLOCKED unless it is already
                            // COMPLETED.
                            index++;

                     
                    }
            }

        }
        // Saves even when no planet or stage id matched.
        SaveDataPlayer();
    }
  
    /// <summary>
    /// Planets are matched by id and id + 1, not by list position, so the next planet is opened
    /// only if its id is exactly one higher.
    /// </summary>
    public void UnlockNextPlanetOnList(int id)
    {
        foreach (ListDataMap p in listDataPlanet.listDataPlanet)
        {
            if (p.id == id)
            {
                p.state = State.COMPLETED;
            }
            else
            {

                if (p.id == id + 1)
                {

                    // The next planet's listMap must not be empty. What is COMPLETED stays so.
                    if (p.listMap[0].state != State.COMPLETED)
                    {
                        p.listMap[0].state = State.UNLOCKED;
                    }
                    if (p.state != State.COMPLETED)
                    {
                        p.state = State.UNLOCKED;
                    }

                }
            }

           
        }
    }

    public void SaveAllPlanetInfo()
    {
        // Stores the layout in listStage, not the progress states in listDataPlanet.
        textSave = JsonUtility.ToJson(listStage);      
        Debug.Log(textSave);
        PlayerPrefs.SetString(KEY.KEY_PLANET, textSave);
        
    }
  
   
    /// <summary>
    /// Restores listStage from the JSON that SaveAllPlanetInfo wrote.
    /// </summary>
    public void LoadAllListPlanet()
    {
        listStage = new ListLoadStage();
        
        listStage = JsonUtility.FromJson<ListLoadStage>(PlayerPrefs.GetString(KEY.KEY_PLANET));
      
    }
    /// <summary>
    /// Sets both counts to 2 and saves them, overwriting any stored values.
    /// </summary>
    public void LoadInFirstTime(){
		numDauDo = 2; numDauXanh = 2;
		SaveDauData();
	}
	public void ReadDauData(){
		// Missing keys read as 0, so the starting value of 2 exists only after LoadInFirstTime has
		// run once.
		numDauDo = PlayerPrefs.GetInt(KEY.KEY_HEAL);
		numDauXanh = PlayerPrefs.GetInt(KEY.KEY_MANA);
	}
	public void SaveDauData(){
		PlayerPrefs.SetInt(KEY.KEY_HEAL, numDauDo);
		PlayerPrefs.SetInt(KEY.KEY_MANA, numDauXanh);
	}
    public void SaveDataPlayer()
    {

        // Writes progress states under KEY.KEY_PLAYER; ReadDataPlayer reads them back.
        textSave = JsonUtility.ToJson(listDataPlanet);
        PlayerPrefs.SetString(KEY.KEY_PLAYER, textSave);
    }

    public void ReadDataPlayer()
    {
        listDataPlanet = new ListDataPlanet();
        listDataPlanet = JsonUtility.FromJson<ListDataPlanet>(PlayerPrefs.GetString(KEY.KEY_PLAYER));
    }
    public void LoadSceenPlay()
    { 
        // Stops the music before switching to the play scene.
        SoundManager.Instance.StopMusic();
        SceneManager.LoadScene("PlayTest");
    }


}
