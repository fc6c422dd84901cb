/*
 * Runs the menu scene's panels: a start screen, a planet carousel (stageUI), a per-planet stage
 * map, a settings panel and a character chooser. Start hides every panel, then opens one chosen
 * from flags on StageController, so another scene can set a flag before loading this one to land
 * on a given panel. Navigation state lives in shared singletons: StageController holds
 * currentPlanet and currentStage, CharacterData holds posChar, and StageManager moves the planet
 * buttons and computes the percentage read back from its percentPlanet field. Music volume follows
 * musicSld every frame and is stored in PlayerPrefs under KEY.KEY_SOUND only when SaveMusicValue
 * runs.
 */
using UnityEngine;
using UnityEngine.UI;
using SgLib;
using UnityEngine.SceneManagement;

public class UIManager : ManualSingletonMono<UIManager>
{
    [Header("Main Canvas")]
    public GameObject mainCanvas;

    [Header("StartUI")]
    public GameObject startUI;
    public GameObject settingUI;

    [Header("StageUI")]
    public GameObject stageUI;
    public GameObject btnLeft;
    public GameObject btnRight;
    public Text numUniversalTxt;

    [Header("MapUI")]
    public GameObject mapUI;
    public Text numPlanetTxt;
    public GameObject selectBtn;
    public Image backgroundMap;
    public Slider percentComplete;
    public Text percentTxt;

    //PopupMapInfo
    [Header("Popup Map Info")]
    public GameObject popupMapInfo;
    public Image[] starsListInfo;
    public Text numMapTxt;
    public Image bgMapInfoImg;
    public Image bossMapInfoImg;
    public Image underKi;
    public Image frontKi;

    //char to choose
    [Header("ChoosePlayer")]
    public GameObject choosePlayerUI;
    public Image playerAvatar;
    public Text namePlayerTxt;

    //Setting UI
    [Header("SettingUI")]
    public Slider soundSld;
    public Slider musicSld;

    public AudioSource audioSource;
    public SpriteRenderer spr;

    // Use this for initialization
    void Start()
    {
        // Start takes the audio source from SoundManager, so SoundManager.Instance must already
        // exist when this scene starts.
        audioSource = SoundManager.Instance.AudioSource;

        // The saved volume (1 on first launch, see MusicValue) goes to both the source and the
        // slider, so the per-frame copy in Update does not overwrite it.
        audioSource.volume = MusicValue;
        musicSld.value = audioSource.volume;
        spr = spr.GetComponent<SpriteRenderer>();
        backgroundMap = backgroundMap.GetComponent<Image>();

        // Reset must come first: it hides every panel, so exactly one of the branches below
        // decides what is visible. Flags are tested in this order and only the one acted on is
        // cleared; any other flag stays set until a later Start consumes it.
        Reset();
        if (StageController.Instance.isChoosePlanet == true)
        {
            PlayBtnClicked();
            StageController.Instance.isChoosePlanet = false;
        }
        else if (StageController.Instance.isChooseStage)
        {
            ShowMapUI();
            StageController.Instance.isChooseStage = false;
        }
        else if (StageController.Instance.isChoosePlayer == true)
        {
            LoadPopUpChoose();
            StageController.Instance.isChoosePlayer = false;
        }
        else
        {
            ShowStartUI();
        }
        SoundManager.Instance.PlayMusic(SoundManager.Instance.background, true);
        bgMapInfoImg = bgMapInfoImg.GetComponent<Image>();
        bossMapInfoImg = bossMapInfoImg.GetComponent<Image>();
    }

    void Update()
    {
        // While this scene runs the slider decides the volume; moving it changes the sound at
        // once, but nothing is saved until SaveMusicValue.
        audioSource.volume = musicSld.value;
    }

    /// <summary>
    /// Hides the five main panels and asks StageManager to build the planet buttons; popupMapInfo
    /// is left as it is.
    /// </summary>
    void Reset()
    {
        startUI.SetActive(false);
        stageUI.SetActive(false);
        mapUI.SetActive(false);
        settingUI.SetActive(false);
        choosePlayerUI.SetActive(false);

        StageManager.Instance.CreateAllEarth();
    }

    public void ShowStartUI()
    {
        startUI.SetActive(true);
    }

    /// <summary>
    /// Always restarts the carousel at planet 0: every planet button is sent right, then the first
    /// is brought to the middle. The left arrow hides because no planet precedes index 0, and the
    /// select button is shown without the NONE-state check that SlideLeft and SlideRight apply.
    /// </summary>
    public void PlayBtnClicked()
    {
        startUI.SetActive(false);
        stageUI.SetActive(true);
        btnRight.SetActive(true);
        btnLeft.SetActive(false);
        selectBtn.SetActive(true);
        foreach (GameObject planet in StageManager.Instance.listPlanetBtn)
        {
            StageManager.Instance.EarthMoveRight(planet);
        }
        // Needs listPlanetBtn to hold at least one button.
        StageManager.Instance.EarthMoveMid(StageManager.Instance.listPlanetBtn[0]);

        StageController.Instance.currentPlanet = 0;
        SetTextUniversal(StageController.Instance.currentPlanet + 1);

        spr.sprite = SpriteManager.Instance.planet[0];

        // LoadPercentSlider reads StageManager.percentPlanet straight after GetCurrentPercent, the
        // same pairing every slider refresh in this class uses.
        StageManager.Instance.GetCurrentPercent(StageController.Instance.listDataPlanet.listDataPlanet[StageController.Instance.currentPlanet]);
        LoadPercentSlider(StageManager.Instance.percentPlanet);
    }

    public void LoadShopSceen()
    {
        SceneManager.LoadScene("Shop1");
    }

    public void LoadSceenPlay()
    {
        // Music is stopped only before gameplay; LoadShopSceen does not call StopMusic.
        SoundManager.Instance.StopMusic();
        SceneManager.LoadScene("PlayTest");
    }

    public void HideSettingUI()
    {
        settingUI.SetActive(false);
    }

    /// <summary>
    /// Expects a 0 to 100 value. Example: 37.5 shows "37.5%" with the handle at three eighths. The
    /// text uses default float formatting, so 100/3 prints as 33.33333%, and Unity's Slider clamps
    /// values above 100 while the text shows them unchanged.
    /// </summary>
    public void LoadPercentSlider(float amount)
    {
        percentTxt.text = amount + "%";
        percentComplete.maxValue = 100;
        percentComplete.value = amount;
    }

    /// <summary>
    /// Closes the top panel only: the map if it is open, otherwise the carousel back to the start
    /// screen. Closing the map here neither reactivates stageUI nor refreshes the percentage,
    /// unlike BackBtnMapClicked; with neither panel active nothing happens.
    /// </summary>
    public void BackBtnClicked()
    {
        if (mapUI.activeSelf == true)
        {
            mapUI.SetActive(false);
        }
        else if (stageUI.activeSelf == true)
        {
            stageUI.SetActive(false);
            startUI.SetActive(true);
        }
    }

    public void SelectBtn()
    {
        ShowMapUI();
    }

    /// <summary>
    /// Builds the map for currentPlanet without hiding stageUI. The title is 1-based, so index 0
    /// shows "Universal 1", and the background is SpriteManager.planet at that same index.
    /// </summary>
    public void ShowMapUI()
    {
        mapUI.SetActive(true);

        numPlanetTxt.text = "Universal " + (StageController.Instance.currentPlanet + 1);

        backgroundMap.sprite = SpriteManager.Instance.planet[StageController.Instance.currentPlanet];

        StageManager.Instance.CreateAllStage();
    }

    /// <summary>
    /// Returns from the map to the carousel and recomputes the percentage for currentPlanet instead
    /// of reusing the last slider value.
    /// </summary>
    public void BackBtnMapClicked()
    {
        mapUI.SetActive(false);
        stageUI.SetActive(true);

        SetTextUniversal(StageController.Instance.currentPlanet + 1);

        StageManager.Instance.GetCurrentPercent(StageController.Instance.listDataPlanet.listDataPlanet[StageController.Instance.currentPlanet]);
        LoadPercentSlider(StageManager.Instance.percentPlanet);
    }

    //hien GUI
    public void LoadPopUpChoose()
    {
        choosePlayerUI.SetActive(true);

        CharacterData.Instance.currentChar = CharacterData.Instance.listChar.charList[0];
        CharacterData.Instance.posChar = 0;

        playerAvatar.sprite = SpriteManager.Instance.avatarFullPlayer[CharacterData.Instance.posChar]
                                .listSprite[CharacterData.Instance.CheckPlayer()];
        namePlayerTxt.text = CharacterData.Instance.listChar.charList[CharacterData.Instance.posChar].name;
        ChangKiFollowPlayer();
    }

    /// <summary>
    /// Sets the aura images behind and in front of the avatar from posChar and the level that
    /// CheckEffect returns (0, 1 or 2).
    /// </summary>
    public void ChangKiFollowPlayer()//chinh ki phia sau
    {
        int effect = CheckEffect(CharacterData.Instance.listChar.charList[CharacterData.Instance.posChar]);

        // Level 0: only characters 4 and 5 show an aura, using kiPlayer[1]; every other character
        // hides both images.
        if (effect == 0)
        {
            if (CharacterData.Instance.posChar == 4 || CharacterData.Instance.posChar == 5)
            {
                underKi.gameObject.SetActive(true);
                frontKi.gameObject.SetActive(true);
                underKi.sprite = SpriteManager.Instance.kiPlayer[1];
                frontKi.sprite = SpriteManager.Instance.kiPlayer[1];
            }
            else
            {
                underKi.gameObject.SetActive(false);
                frontKi.gameObject.SetActive(false);

            }
        }
        else
        {
            // Any non-zero level shows both images, but only the listed character groups set a
            // sprite; a posChar outside these groups keeps whatever sprite the images held before.
            underKi.gameObject.SetActive(true);
            frontKi.gameObject.SetActive(true);
            // Characters 0 and 1 use kiPlayer[0] at every non-zero level.
            if (CharacterData.Instance.posChar == 0 || CharacterData.Instance.posChar == 1)
            {
                if (effect >= 1)
                {
                    underKi.sprite = SpriteManager.Instance.kiPlayer[0];
                    frontKi.sprite = SpriteManager.Instance.kiPlayer[0];
                }
            }
            // Characters 8 and 9: level 1 gives kiPlayer[0], level 2 gives kiPlayer[1].
            if (CharacterData.Instance.posChar == 8 || CharacterData.Instance.posChar == 9)
            {
                if (effect == 1)
                {
                    underKi.sprite = SpriteManager.Instance.kiPlayer[0];
                    frontKi.sprite = SpriteManager.Instance.kiPlayer[0];
                }
                else if (effect == 2)
                {
                    underKi.sprite = SpriteManager.Instance.kiPlayer[1];
                    frontKi.sprite = SpriteManager.Instance.kiPlayer[1];
                }
                else if (effect == 3)
                {
                    underKi.sprite = SpriteManager.Instance.kiPlayer[5];
                    frontKi.sprite = SpriteManager.Instance.kiPlayer[5];
                }
            }
            // Characters 4 and 5 reach here only with a non-zero level: level 1 gives kiPlayer[2],
            // level 2 gives kiPlayer[6]. For example, posChar 5 at CHAMP ends on kiPlayer[2].
            if (CharacterData.Instance.posChar == 4 || CharacterData.Instance.posChar == 5)
            {
                if (effect == 0)
                {
                    underKi.sprite = SpriteManager.Instance.kiPlayer[1];
                    frontKi.sprite = SpriteManager.Instance.kiPlayer[1];
                }
                else if (effect == 1)
                {
                    underKi.sprite = SpriteManager.Instance.kiPlayer[2];
                    frontKi.sprite = SpriteManager.Instance.kiPlayer[2];
                }
                else if (effect == 2)
                {
                    underKi.sprite = SpriteManager.Instance.kiPlayer[6];
                    frontKi.sprite = SpriteManager.Instance.kiPlayer[6];
                }
            }
            // Characters 2, 6 and 7: level 1 gives kiPlayer[0], level 2 gives kiPlayer[3].
            if (CharacterData.Instance.posChar == 7 || CharacterData.Instance.posChar == 2 || CharacterData.Instance.posChar == 6)
            {
                if (effect == 1)
                {
                    underKi.sprite = SpriteManager.Instance.kiPlayer[0];
                    frontKi.sprite = SpriteManager.Instance.kiPlayer[0];
                }
                else if (effect >= 2)
                {
                    underKi.sprite = SpriteManager.Instance.kiPlayer[3];
                    frontKi.sprite = SpriteManager.Instance.kiPlayer[3];
                }
            }
            // Character 3: level 1 gives kiPlayer[1], level 2 gives kiPlayer[3].
            if (CharacterData.Instance.posChar == 3)
            {
                if (effect == 1)
                {
                    underKi.sprite = SpriteManager.Instance.kiPlayer[1];
                    frontKi.sprite = SpriteManager.Instance.kiPlayer[1];
                }
                else if (effect >= 2)
                {
                    underKi.sprite = SpriteManager.Instance.kiPlayer[3];
                    frontKi.sprite = SpriteManager.Instance.kiPlayer[3];
                }
            }
        }
    }

    /// <summary>
    /// Maps stateLevel to an aura level: NORMAL is 0, CHAMP is 1, and any other value is 2.
    /// </summary>
    public int CheckEffect(Character c)
    {
        if (c.stateLevel == LEVEL.NORMAL) return 0;
        if (c.stateLevel == LEVEL.CHAMP) return 1;
        return 2;
    }

    /// <summary>
    /// CharacterData.BackPlayer moves posChar; the avatar, name and aura are then redrawn from the
    /// new index as in LoadPopUpChoose.
    /// </summary>
    public void ChangePlayerLeft()
    {
        CharacterData.Instance.BackPlayer();
        playerAvatar.sprite = SpriteManager.Instance.avatarFullPlayer[CharacterData.Instance.posChar].listSprite[CharacterData.Instance.CheckPlayer()];
        namePlayerTxt.text = CharacterData.Instance.listChar.charList[CharacterData.Instance.posChar].name;
        ChangKiFollowPlayer();
    }

    /// <summary>
    /// Same refresh as ChangePlayerLeft, after CharacterData.NextPlayer moves posChar.
    /// </summary>
    public void ChangePlayerRight()
    {
        CharacterData.Instance.NextPlayer();
        playerAvatar.sprite = SpriteManager.Instance.avatarFullPlayer[CharacterData.Instance.posChar].listSprite[CharacterData.Instance.CheckPlayer()];
        namePlayerTxt.text = CharacterData.Instance.listChar.charList[CharacterData.Instance.posChar].name;
        ChangKiFollowPlayer();
    }

    /// <summary>
    /// Fills the stage popup for currentStage of currentPlanet; the stage label is 1-based.
    /// </summary>
    public void PopupInfoMapShow()
    {
        popupMapInfo.SetActive(true);

        numMapTxt.text = "Stage " + (StageController.Instance.currentStage + 1);

        // The boss picture appears only on a planet's last stage. Example: with 5 stages,
        // currentStage 3 gives 4 < 5 and hides it, while currentStage 4 gives 5 < 5, false, and
        // shows boss[currentPlanet]. The count comes from listStage while the stars read
        // listDataPlanet, so both must index planets and stages alike.
        if (StageController.Instance.currentStage + 1 < StageController.Instance.listStage.listPlanet[StageController.Instance.currentPlanet].listStage.Count)
        {
            bossMapInfoImg.gameObject.SetActive(false);
        }
        else
        {
            bossMapInfoImg.gameObject.SetActive(true);
            bossMapInfoImg.sprite = SpriteManager.Instance.boss[StageController.Instance.currentPlanet];
        }
        bgMapInfoImg.sprite = SpriteManager.Instance.mainBG[StageController.Instance.currentPlanet].listSprite[StageController.Instance.currentStage];
        ShowStartMapInfo(StageController.Instance.listDataPlanet.listDataPlanet[StageController.Instance.currentPlanet].listMap[StageController.Instance.currentStage]);
    }

    /// <summary>
    /// Colours every star the same: all white when the map is COMPLETED, all black otherwise, so no
    /// partial star count is shown.
    /// </summary>
    private void ShowStartMapInfo(Map s)
    {
        if (s.state != State.COMPLETED)
        {
            foreach (Image item in starsListInfo)
            {
                item.GetComponent<Image>().color = Color.black;
            }
        }
        else
        {
            foreach (Image item in starsListInfo)
            {
                item.GetComponent<Image>().color = Color.white;
            }
        }
    }
    public void ButtonClickSound()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.coin, true, 1f);
    }
    /// <summary>
    /// Advances to the next planet (index + 1) only if listLoadStage.listPlanet has one, sending
    /// the current button left and the next to the middle. The right arrow hides on the last index:
    /// with 3 planets, moving from 1 to 2 gives 2 + 1 == 3. The select button hides while the new
    /// planet's state is NONE.
    /// </summary>
    public void SlideLeft()
    {
        if (StageController.Instance.currentPlanet + 1 < StageManager.Instance.listLoadStage.listPlanet.Count)
        {
            StageManager.Instance.EarthMoveLeft(StageManager.Instance.listPlanetBtn[StageController.Instance.currentPlanet]);
            StageManager.Instance.EarthMoveMid(StageManager.Instance.listPlanetBtn[StageController.Instance.currentPlanet + 1]);
            StageController.Instance.currentPlanet += 1;
            // listDataPlanet is read at the same index, so it must be at least as long as
            // listLoadStage.listPlanet.
            StageManager.Instance.GetCurrentPercent(StageController.Instance.listDataPlanet.listDataPlanet[StageController.Instance.currentPlanet]);
            LoadPercentSlider(StageManager.Instance.percentPlanet);

            SetTextUniversal(StageController.Instance.currentPlanet + 1);

            spr.sprite = SpriteManager.Instance.planet[StageController.Instance.currentPlanet];

            btnLeft.SetActive(true);
            if (StageController.Instance.currentPlanet + 1 == StageManager.Instance.listLoadStage.listPlanet.Count)
            {
                btnRight.SetActive(false);
            }

            if (StageController.Instance.listDataPlanet.listDataPlanet[StageController.Instance.currentPlanet].state == State.NONE)
            {
                selectBtn.SetActive(false);
            }
            else
            {
                selectBtn.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Mirror of SlideLeft: steps back to index - 1 and sends the current button right. Reaching
    /// index 0 hides the left arrow, and the right arrow is always shown again.
    /// </summary>
    public void SlideRight()
    {
        if (StageController.Instance.currentPlanet - 1 >= 0)
        {
            StageManager.Instance.EarthMoveRight(StageManager.Instance.listPlanetBtn[StageController.Instance.currentPlanet]);
            StageManager.Instance.EarthMoveMid(StageManager.Instance.listPlanetBtn[StageController.Instance.currentPlanet - 1]);
            StageController.Instance.currentPlanet -= 1;
            StageManager.Instance.GetCurrentPercent(StageController.Instance.listDataPlanet.listDataPlanet[StageController.Instance.currentPlanet]);
            LoadPercentSlider(StageManager.Instance.percentPlanet);

            SetTextUniversal(StageController.Instance.currentPlanet + 1);

            spr.sprite = SpriteManager.Instance.planet[StageController.Instance.currentPlanet];
            btnRight.SetActive(true);
            if (StageController.Instance.currentPlanet - 1 < 0)
            {
                btnLeft.SetActive(false);
            }

            if (StageController.Instance.listDataPlanet.listDataPlanet[StageController.Instance.currentPlanet].state == State.NONE)
            {
                selectBtn.SetActive(false);
            }
            else
            {
                selectBtn.SetActive(true);
            }
        }
    }

    void SetTextUniversal(int num)
    {
        numUniversalTxt.text = "Universal " + num;
    }

    /// <summary>
    /// Only moves the slider; Update applies volume 0 on the next frame, and the value is not
    /// stored until SaveMusicValue.
    /// </summary>
    public void MuteMusic()
    {
        musicSld.value = 0;
    }

    /// <summary>
    /// Stores the slider value that MusicValue reads back on the next Start.
    /// </summary>
    public void SaveMusicValue()
    {
        PlayerPrefs.SetFloat(KEY.KEY_SOUND, musicSld.value);
    }

    /// <summary>
    /// The getter seeds KEY_SOUND with 1 on first use, so a fresh install starts at full volume;
    /// the setter writes only when the value differs from the stored one.
    /// </summary>
    public float MusicValue
    {
        get
        {
            if (!PlayerPrefs.HasKey(KEY.KEY_SOUND))
            {
                PlayerPrefs.SetFloat(KEY.KEY_SOUND, 1f);
            }
            return (PlayerPrefs.GetFloat(KEY.KEY_SOUND));
        }
        set
        {
            if (value != PlayerPrefs.GetFloat(KEY.KEY_SOUND))
                PlayerPrefs.SetFloat(KEY.KEY_SOUND, value);
        }
    }

    /// <summary>
    /// Sets the slider to 1; as with MuteMusic, Update applies it and SaveMusicValue stores it.
    /// </summary>
    public void UnMuteMusic()
    {
        musicSld.value = 1;
    }

    /// <summary>
    /// The sound and music toggles go straight to SoundManager and do not move musicSld.
    /// </summary>
    public void ToggleSound()
    {
        SoundManager.Instance.ToggleMute();
    }

    public void ToggleMusic()
    {
        SoundManager.Instance.ToggleMusic();
    }

}
