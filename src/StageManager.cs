/*
 * Sets up saved game data at scene start and builds the planet and stage selection objects from
 * it. Start calls Reset, which on the first run has StageController and CharacterData save their
 * defaults and stores listLoadStage as JSON, then marks setup as done. On every run it reads all
 * data back and replaces listLoadStage with the stored copy, passing it to StageController.
 * CreateEarth and CreateListStage then build sprites and buttons from listLoadStage and colour or
 * lock them using StageController.listDataPlanet. Both build methods depend on data that Reset
 * loads, so Reset has to run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StageManager : ManualSingletonMono<StageManager>
{
    [Header("Prefab")]
    public GameObject[] simpleBtn;
    public Transform[] content;
    public GameObject[] stageBtn;
    public Transform contentStage;

    [Header("List Planet")]
    public List<Planet> listPlanet;
    public ListLoadStage listLoadStage;
    public List<GameObject> listPlanetBtn;

    [Header("List Stage")]
    public List<GameObject> listStageBtn;
    public List<GameObject> listGroupStageBtn;

    [Header("List Character")]
    public ListChar listChar;

    [Header("Controller Game")]
    public int currentPlanet;
    public int currentStage;

    [Header("PopupStage")]
    public GameObject popupStage;
    public GameObject bossPopupImg;
    public Image bgPopup;
    public Text numStagePopupTxt;
    public GameObject[] starListPoup;
    public float recPosX;
    public float percentPlanet;

    /// <summary>
    /// Mirrors the KEY_ISFIRST preference: 0 means defaults have not been saved yet, and 1 means
    /// first-time setup has finished.
    /// </summary>
    private int isFirst;
    [SerializeField]
    private string planetSaveText;

    private void Start()
    {
        Reset();
    }

    public int CheckFirstKey
    {
        get
        {
            // Writes 0 when the key is missing so that the stored value exists from the first read
            // onward.
            if (!PlayerPrefs.HasKey(KEY.KEY_ISFIRST))
            {
                isFirst = 0;
                PlayerPrefs.SetInt(KEY.KEY_ISFIRST, isFirst);
            }
            return PlayerPrefs.GetInt(KEY.KEY_ISFIRST);
        }

        set
        {
            // Only writes to PlayerPrefs when the stored value actually changes.
            if (value != PlayerPrefs.GetInt(KEY.KEY_ISFIRST))
            {
                PlayerPrefs.SetInt(KEY.KEY_ISFIRST, value);
            }
        }
    }

    /// <summary>
    /// Unity also calls a method named Reset in the editor when the component is added or reset,
    /// not only from Start.
    /// </summary>
    private void Reset()
    {
        isFirst = CheckFirstKey;
        // The first-run branch saves before the reads below, so those reads always find stored
        // data.
        if (isFirst == 0)
        {
            StageController.Instance.LoadInFirstTime();
            StageController.Instance.SaveDataPlayer();

            CharacterData.Instance.SaveDataBase();
            CharacterData.Instance.SaveDataBaseBoss();
            // Stores the Inspector's listLoadStage. Later runs load this stored copy instead, so
            // Inspector edits to it are ignored until the key is cleared.
            SaveAllListPlanet();

            isFirst = 1;
            PlayerPrefs.SetInt(KEY.KEY_ISFIRST, isFirst);
        }
        else
        {
            CharacterData.Instance.UpdateDataPlayerFrom(CharacterData.Instance.listChar);
        }
        StageController.Instance.ReadDataPlayer();
        CharacterData.Instance.ReadDataBase();
        CharacterData.Instance.ReadDataBaseBoss();
        StageController.Instance.ReadDauData();
        LoadAllListPlanet();
    }

    public void CreateAllEarth()
    {
        // Uses only the first prefab in simpleBtn.
        CreateEarth(simpleBtn[0]);
        popupStage.SetActive(false);
    }

    void RemoveAllPlanetBtn()
    {
        // Takes items off the front and destroys each one until the list is empty.
        while (listPlanetBtn.Count > 0)
        {
            var point = listPlanetBtn[0];
            listPlanetBtn.Remove(listPlanetBtn[0]);
            Destroy(point);
        }
        listPlanetBtn = new List<GameObject>();
    }

    public void CreateEarth(GameObject btn)
    {
        int i = 0;
        listPlanetBtn = new List<GameObject>();

        foreach (var item in listLoadStage.listPlanet)
        {
            var proto = Instantiate(btn);
            // i follows list order while the lock lookup below uses item.id. earthSprite needs at
            // least as many entries as there are planets.
            proto.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.earthSprite[i];
            // Planet 0 starts in the centre and every other planet starts at recPosX.
            if (item.id != 0)
            {
                proto.transform.position = new Vector2(recPosX, 0);
            }
            else
            {
                proto.transform.position = Vector2.zero;
            }
            if (StageController.Instance.listDataPlanet.listDataPlanet[item.id].state == State.LOCKED)
            {
                // Locked planets are tinted near-black, about 24 out of 255 per channel.
                proto.GetComponent<SpriteRenderer>().color = new Color(0.094f, 0.094f, 0.094f);
            }
            listPlanetBtn.Add(proto);
            i++;
        }
    }

    public void EarthMoveMid(GameObject obj)
    {
        obj.transform.position = Vector2.zero;
    }

    public void EarthMoveRight(GameObject obj)
    {
        obj.transform.position = new Vector2(recPosX, 0);
    }

    public void EarthMoveLeft(GameObject obj)
    {
        obj.transform.position = new Vector2(-recPosX, 0);
    }

    public void GetCurrentPercent(ListDataMap p)
    {
        int i = 0;
        foreach (var item in p.listMap)
        {
            if (item.state == State.COMPLETED)
            {
                i++;
            }
        }
        // Percentage of completed maps. For example, 3 completed out of 10 gives 30. With an empty
        // listMap, the float division 0/0 gives NaN.
        percentPlanet = (i * 1f / p.listMap.Count) * 1f * 100f;
    }

    void CreateListStage(GameObject[] obj, Transform content)
    {
        // Clears both the button list and the group list before rebuilding.
        if (listStageBtn.Count > 0)
        {
            RemoveStageList();
        }
        int i = 0;
        foreach (var item in listLoadStage.listPlanet[StageController.Instance.currentPlanet].listStage)
        {
            GameObject proto = null;
            // Chooses a prefab by stage id: 0 uses obj[0], 1 uses obj[1], other even ids use
            // obj[2] and odd ids use obj[3]. For example, id 4 uses obj[2] and id 5 uses obj[3],
            // so four prefabs are required.
            if (item.id == 0)
            {
                proto = Instantiate(obj[0], content);
            }
            else if (item.id == 1)
            {
                proto = Instantiate(obj[1], content);
            }
            else if (item.id % 2 == 0)
            {
                proto = Instantiate(obj[2], content);
            }
            else
            {
                proto = Instantiate(obj[3], content);
            }
            listGroupStageBtn.Add(proto);
            GroupButton group = proto.GetComponent<GroupButton>();
            StageButton stageButton = group.btn1.GetComponent<StageButton>();
            // Stage numbers are shown one-based, so id 0 displays as 1.
            stageButton.numStageTxt.text = (item.id + 1) + string.Empty;
            stageButton.lockImg.sprite = SpriteManager.Instance.lockImg;
            // Stage state comes from the saved data of the current planet, indexed by stage id.
            if (StageController.Instance.listDataPlanet.listDataPlanet[StageController.Instance.currentPlanet].listMap[item.id].state != State.LOCKED)
            {
                stageButton.lockImg.gameObject.SetActive(false);
                stageButton.numStageTxt.gameObject.SetActive(true);
            }
            else
            {
                group.btn1.interactable = false;
                // A locked last stage shows the boss image in place of the lock.
                if (item.id + 1 == listLoadStage.listPlanet[StageController.Instance.currentPlanet].listStage.Count)
                {
                    stageButton.bossImg.gameObject.SetActive(true);
                    stageButton.lockImg.gameObject.SetActive(false);
                }
            }

            // The last stage of the current planet gets the second sprite in its planet's set.
            if (item.id == listLoadStage.listPlanet[StageController.Instance.currentPlanet].listStage.Count - 1)
            {
                group.btn1.GetComponent<Image>().sprite = SpriteManager.Instance.stage[StageController.Instance.currentPlanet].listSprite[1];
            }
            else
            {
                group.btn1.GetComponent<Image>().sprite = SpriteManager.Instance.stage[StageController.Instance.currentPlanet].listSprite[0];
            }
            

            // Since C# 5, each foreach iteration gets its own item variable, so each button
            // captures its own stage.
            group.btn1.onClick.AddListener(delegate ()
            {
                StageController.Instance.currentStage = item.id;
                StageController.Instance.stageNow = item;
                // The boss is picked by planet index, not by stage.
                CharacterData.Instance.currentBoss = CharacterData.Instance.dataBoss.listBoss[StageController.Instance.currentPlanet];
                UIManager.Instance.PopupInfoMapShow();
            });
            listStageBtn.Add(group.btn1.gameObject);
            i++;
        }
    }

    public void CreateAllStage()
    {
        CreateListStage(stageBtn, contentStage);
    }

    void RemoveStageList()
    {
        while (listStageBtn.Count > 0)
        {
            var point = listStageBtn[0];
            listStageBtn.Remove(listStageBtn[0]);
            Destroy(point);
        }
        listStageBtn = new List<GameObject>();
        while (listGroupStageBtn.Count > 0)
        {
            var point = listGroupStageBtn[0];
            listGroupStageBtn.Remove(listGroupStageBtn[0]);
            Destroy(point);
        }
        listGroupStageBtn = new List<GameObject>();
    }

    void ShowPopupStage(ListDataMap s)
    {

        numStagePopupTxt.text = (StageController.Instance.currentStage + 1) + string.Empty;
        // The boss image appears only when the current stage is the planet's last one.
        if (StageController.Instance.currentStage + 1 < listLoadStage.listPlanet[StageController.Instance.currentPlanet].listStage.Count)
        {
            bossPopupImg.SetActive(false);
        }
        else
        {
            bossPopupImg.SetActive(true);
            bossPopupImg.GetComponent<Image>().sprite = SpriteManager.Instance.boss[StageController.Instance.currentPlanet];
        }
        // LOCKED hides every star and UNLOCKED hides all stars but the last one. Any other state
        // leaves the stars unchanged. With 3 stars, UNLOCKED hides indices 0 and 1 and leaves
        // index 2.
        if (s.state == State.LOCKED)
        {
            foreach (var item in starListPoup)
            {
                item.SetActive(false);
            }
        }
        else if (s.state == State.UNLOCKED)
        {
            int i = 0;
            foreach (var item in starListPoup)
            {
                if (i + 1 < starListPoup.Length)
                {
                    item.SetActive(false);
                }
                i++;
            }
        }
    }

    void SaveAllListPlanet()
    {
        // Keeps the JSON in planetSaveText as well, which is serialized so it can be seen in the
        // Inspector.
        planetSaveText = JsonUtility.ToJson(listLoadStage);
        PlayerPrefs.SetString(KEY.KEY_PLANET, planetSaveText);
    }

    void LoadAllListPlanet()
    {
        listLoadStage = new ListLoadStage();
        // The parsed result replaces the instance created on the line above before StageController
        // receives it.
        listLoadStage = JsonUtility.FromJson<ListLoadStage>(PlayerPrefs.GetString(KEY.KEY_PLANET));
        StageController.Instance.GetListFrom(listLoadStage);
    }


}
