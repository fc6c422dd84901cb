/*
 * Runs the player on a three-by-three grid of cells. Start reads the selected character, spawns
 * its animated model, sets health, mana and skill costs, and starts loops that add 1 score and up
 * to 5 mana each second. Left, Right, Up and Down only change the _hor and _pos enums. Update
 * moves the object to the matching cell each frame and works out which moves are allowed next. The
 * four skill methods share _stt as a lock: each runs only while _stt is run, and its delay
 * coroutine sets run again. When heart reaches zero, Update sets the static die flag, which the
 * score loop, the skills and the spawners read, and then runs the game-over sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SgLib;

public class PlayerControl : ManualSingletonMono<PlayerControl>
{
    /// <summary>
    /// These are static, so they persist across scene loads and Start zeroes them for each round;
    /// SpawmBoss and SpawmDau compare countUFO with the stage's maxUfo.
    /// </summary>
    public static int countEnemy, countUFO, countBossdie, countSaiyan;
    public bool callSpawn;
    /// <summary>
    /// Set to this instance in Start.
    /// </summary>
    public static PlayerControl Player;
    public GameObject panelCompleted, PanelOver;
    /// <summary>
    /// Static so other scripts can poll it. It is reset to false in Start, set to true in Update
    /// once heart runs out, and blocks the skills and stops the score loop.
    /// </summary>
    public static bool die = false;
    public AudioSource audiS;
    public Text scoreTxt;
    public GameObject spawmenemy2,EffSaiyan,EffNor,EffSkillKame;

    [Header("Effect")]
    public GameObject circleEffect;
    public int maxObjectSkill, minObjectSkill;
    [Header("TimeController Skill")]
    public float timeDelaySkill1;
    public float timeDelaySkill2;
    public float timeDelaySkill3;
    public float timeDelaySkill4;
    public GameObject skill1;

    public enum saiyan { nor, saiyan };
    public enum status { skill1, skill2, skill3,skill4, run };
    /// <summary>
    /// Up adds 1 and Down subtracts 1, so top is the highest value; the up and down flags set in
    /// Update keep _pos between bot and top.
    /// </summary>
    public enum _position { top = 3, mid = 2, bot = 1 };
    /// <summary>
    /// Left subtracts 1 and Right adds 1; the flags set in Update keep the value between left and
    /// right.
    /// </summary>
    public enum _horizontal { left = 1, mid = 2, right = 3 };

    Vector3 _posGoal;

    /// <summary>
    /// Update rewrites the four direction flags each frame from the current cell.
    /// </summary>
    private bool _canmoveUp, _canmoveDown, _canmoveLeft, _canmoveRight, _canMove;
    private bool isLeft, isRight;
    /// <summary>
    /// heart and mana are mirrored into the health and mana sliders whenever they change; timesai
    /// is read from the PlayerPrefs key "saiyan" in Start.
    /// </summary>
    public float heart, mana, timesai;
    public float score;
    public _position _pos;
    public _horizontal _hor;
    public status _stt;
    public saiyan _sai;
    [Header("Skill Controller")]
    public float manaSkill1, manaSkill2, manaSkill3, manaSkill4;
    private Animator playerAnim;
    /// <summary>
    /// The character id, used to index the circle sprites, the player sounds and listSkillPlayer.
    /// </summary>
    private int posChar;
    /// <summary>
    /// heart stays at or below zero on later frames, so this flag makes the game-over branch in
    /// Update run only once.
    /// </summary>
    private bool gameOverStarted;

    void Start()
    {
        panelCompleted.SetActive(false);
        Player = this;
        score = 0;
        _pos = _position.mid;
        _hor = _horizontal.mid;
        _stt = status.run;
        _sai = saiyan.nor;
        countBossdie = 0;
        countEnemy = 0;
        countSaiyan = 0;
        countUFO = 0;
        _canmoveLeft = true;
        _canmoveRight = true;
        _canmoveDown = true;
        _canmoveUp = true;
        _canMove = true;
        
        // SetupPlayer fills heart, mana, posChar and the skill costs. Update, PushMana and the
        // skills depend on these, so it runs before the coroutines start.
        SetupPlayer(CharacterData.Instance.listChar.charList[CharacterData.Instance.posChar]);
        circleEffect.SetActive(false);
        // The model prefab is picked by the current character's id and the result of
        // CheckPlayer(), and is parented to this transform. Its Animator's Condition is set to 1
        // while a skill plays and back to 0 when the skill ends.
        GameObject player = Instantiate(SkillManager.Instance.playerList[CharacterData.Instance.currentChar.id].skill[CharacterData.Instance.CheckPlayer()], transform);
        player.transform.position = transform.position;
        playerAnim = player.GetComponent<Animator>();
        playerAnim.SetInteger("Condition", 0);
        timesai = PlayerPrefs.GetFloat("saiyan");
        die = false;
        // Both loops run on this object, so they stop when PushGameOverPanel destroys it.
        StartCoroutine(PushScore());
        StartCoroutine(PushMana());
    }

    /// <summary>
    /// Resets the score, then adds 1 after each one-second wait while die is false; for example, a
    /// player alive for 30 seconds sees 30.
    /// </summary>
    private IEnumerator PushScore()
    {
        score = 0;
        GamePlayUIMananger.Instance.scoreTxt.text = score.ToString();
        while (!die)
        {
            yield return new WaitForSeconds(1);
            score = score + 1;
            GamePlayUIMananger.Instance.scoreTxt.text = score.ToString();
        }
        
    }

    /// <summary>
    /// While alive, mirrors _sai into the effect objects and places the player in its grid cell.
    /// The heart check at the end runs whether or not the player is alive.
    /// </summary>
    void Update()
    {
        if (!die)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
            }

            // EffSaiyan follows _sai every frame; EffNor is only switched off here.
            if (_sai == saiyan.nor)
            {
                EffSaiyan.SetActive(false);
            }
            else
            {
                EffSaiyan.SetActive(true);
                EffNor.SetActive(false);
            }
            // Cell table: x is -5.74, -3.64 or -1.54 for left, mid or right, and y is 1.5, -0.3 or
            // -2.1 for top, mid or bot (the same y values as SpawmDau's lanes). For example, after
            // Left() from top-right, the next frame puts the player at (-3.64, 1.5) with both
            // horizontal moves allowed.
            if (_pos == _position.mid)
            {
                if (_hor == _horizontal.mid)
                {
                    transform.localPosition = new Vector3(-3.64f, -0.3f, 0);
                    _canmoveLeft = true;
                    _canmoveRight = true;

                }
                else if (_hor == _horizontal.right)
                {
                    transform.localPosition = new Vector3(-1.54f, -0.3f, 0);
                    _canmoveLeft = true;
                    _canmoveRight = false;
                }
                else if (_hor == _horizontal.left)
                {
                    transform.localPosition = new Vector3(-5.74f, -0.3f, 0);
                    _canmoveLeft = false;
                    _canmoveRight = true;
                }
                _canmoveUp = true;
                _canmoveDown = true;

            }
            else if (_pos == _position.top)
            {
                if (_hor == _horizontal.mid)
                {
                    transform.localPosition = new Vector3(-3.64f, 1.5f, 0);
                    _canmoveLeft = true;
                    _canmoveRight = true;

                }
                else if (_hor == _horizontal.right)
                {
                    transform.localPosition = new Vector3(-1.54f, 1.5f, 0);
                    _canmoveLeft = true;
                    _canmoveRight = false;
                }
                else if (_hor == _horizontal.left)
                {
                    transform.localPosition = new Vector3(-5.74f, 1.5f, 0);
                    _canmoveLeft = false;
                    _canmoveRight = true;
                }
                // In the top row only Down is allowed vertically; the bottom row below mirrors
                // this.
                _canmoveUp = false;
                _canmoveDown = true;

            }
            else if (_pos == _position.bot)
            {
                if (_hor == _horizontal.mid)
                {
                    transform.localPosition = new Vector3(-3.64f, -2.1f, 0);
                    _canmoveLeft = true;
                    _canmoveRight = true;

                }
                else if (_hor == _horizontal.right)
                {
                    transform.localPosition = new Vector3(-1.54f, -2.1f, 0);
                    _canmoveLeft = true;
                    _canmoveRight = false;
                }
                else if (_hor == _horizontal.left)
                {
                    transform.localPosition = new Vector3(-5.74f, -2.1f, 0);
                    _canmoveLeft = false;
                    _canmoveRight = true;
                }
                _canmoveUp = true;
                _canmoveDown = false;

            }
        }
        // Also tells GamePlayUIMananger to set its callSpawn before the game-over coroutine
        // starts.
        if (heart <= 0 && !gameOverStarted)
        {
            gameOverStarted = true;
            die = true;
            GamePlayUIMananger.Instance.callSpawn = true;
            StartCoroutine(PushGameOverPanel());
        }
    }

    /// <summary>
    /// Loads one character's stats into the player and the UI sliders, picks its aura effect and
    /// plays its round-start sound.
    /// </summary>
    private void SetupPlayer(Character c)
    {
        posChar = c.id;
        circleEffect.GetComponent<SpriteRenderer>().sprite = SpriteManager.Instance.circleSprite[posChar];
        heart = c.health;
        GamePlayUIMananger.Instance.healthPlayerSld.maxValue = heart;
        GamePlayUIMananger.Instance.healthPlayerSld.value = heart;
        // When the current character has three skills, the fourth skill button is disabled and
        // greyed out.
        if (CharacterData.Instance.currentChar.listSkill.Count == 3)
        {
            GamePlayUIMananger.Instance.skill4Img.GetComponent<Button>().interactable = false;
            GamePlayUIMananger.Instance.skill4Img.GetComponent<Image>().color = Color.gray;
        }
        mana = c.mana;
        // The slider maximums become the starting values, so later refills from PushMana and
        // pickups are capped at them.
        GamePlayUIMananger.Instance.manaPlayerSld.maxValue = mana;
        GamePlayUIMananger.Instance.manaPlayerSld.value = mana;
        // CheckEffect gives 0, 1 or 2, and each group of character ids maps that level to an entry
        // in effSaiyaList. For example, id 4 at CHAMP (1) gets entry 3, while ids 0 and 1 at
        // NORMAL get no effect. Ids outside these groups get no effect.
        int current = CheckEffect(CharacterData.Instance.currentChar);
        if (c.id == 0 || c.id == 1)
        {
            Debug.Log(current);
            if (current == 1 || current == 2)
                Instantiate(SkillManager.Instance.effSaiyaList[0], transform);
        }
        else if (c.id == 8 || c.id == 9)
        {
            if (current == 0)
                Instantiate(SkillManager.Instance.effSaiyaList[0], transform);
            else if (current == 1)
                Instantiate(SkillManager.Instance.effSaiyaList[1], transform);
            else if (current == 2)
                Instantiate(SkillManager.Instance.effSaiyaList[4], transform);
        }
        else if (c.id == 4 || c.id == 5)
        {
            if (current == 0)
                Instantiate(SkillManager.Instance.effSaiyaList[1], transform);
            else if (current == 1)
                Instantiate(SkillManager.Instance.effSaiyaList[3], transform);
            else if (current == 2)
                Instantiate(SkillManager.Instance.effSaiyaList[5], transform);
        }
        else if (c.id == 7 || c.id == 2 || c.id == 6)
        {
            if (current == 1)
                Instantiate(SkillManager.Instance.effSaiyaList[0], transform);
            else if (current >= 2)
                Instantiate(SkillManager.Instance.effSaiyaList[2], transform);
        }
        else if (c.id == 3)
        {
            if (current == 1)
                Instantiate(SkillManager.Instance.effSaiyaList[1], transform);
            else if (current == 2)
                Instantiate(SkillManager.Instance.effSaiyaList[3], transform);
        }
        // Indexes three skill entries, so the character's list needs at least three.
        manaSkill1 = c.listSkill[0].mana;
        manaSkill2 = c.listSkill[1].mana;
        manaSkill3 = c.listSkill[2].mana;
        if (c.listSkill.Count == 4)
        {
            manaSkill4 = c.listSkill[3].mana;
        }
        SoundManager.Instance.PlaySound(SoundManager.Instance.listPlayerSound[c.id].beginRound, true, 1);
    }

    /// <summary>
    /// Plays the death sound, waits one second, shows the game-over panel and destroys the player.
    /// Destroy takes effect at the end of the frame, so the ad calls after it still run.
    /// </summary>
    private IEnumerator PushGameOverPanel()
    {
        SoundManager.Instance.PlaySound(SoundManager.Instance.listPlayerSound[posChar].die, true, 1f);
        yield return new WaitForSeconds(1);
        GamePlayUIMananger.Instance.gameOverPanel.SetActive(true);
        Destroy(gameObject);
        AdmobSetting.instance.showinterstitial();
        AdmobSetting.instance.reqestInterstitial();
    }

    /// <summary>
    /// NORMAL gives 0, CHAMP gives 1, and any other level gives 2.
    /// </summary>
    public int CheckEffect(Character c)
    {
        if (c.stateLevel == LEVEL.NORMAL)
        {
            return 0;
        }
        else if (c.stateLevel == LEVEL.CHAMP)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }

    /// <summary>
    /// Adds 5 mana per second while heart is positive, but only when the full 5 fits under the
    /// maximum. For example, with a maximum of 100, mana at 97 stays at 97 until a skill spends
    /// some.
    /// </summary>
    private IEnumerator PushMana()
    {
        while(heart > 0)
        {
            if(mana +5 <= GamePlayUIMananger.Instance.manaPlayerSld.maxValue)
            {
                mana += 5;
                GamePlayUIMananger.Instance.manaPlayerSld.value = mana;
            }
            yield return new WaitForSeconds(1);
        }
        yield return null;
    }

    /// <summary>
    /// Spends no mana: fires skill entry 0 from the circle effect with a rightward impulse of 10,
    /// using the first skill's damage, and holds the lock until DelaySkill1 ends.
    /// </summary>
    public void Skill1()
    {
        if (die == false)
        {
            if (_stt == status.run)
            {
                playerAnim.SetInteger("Condition", 1);
                _stt = status.skill1;
                skill1.SetActive(true);
                GameObject bullet = Instantiate(SkillManager.Instance.listSkillPlayer[posChar].skill[0], circleEffect.transform.position, Quaternion.identity);
                bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right.normalized * 10, ForceMode2D.Impulse);
                bullet.GetComponent<skill1Control>().dame = CharacterData.Instance.currentChar.listSkill[0].damage;
                StartCoroutine(DelaySkill1());

            }
        }
    }

    private IEnumerator DelaySkill1()
    {
        yield return new WaitForSeconds(timeDelaySkill1);
        skill1.SetActive(false);
        playerAnim.SetInteger("Condition", 0);
        _stt = status.run;
    }

    public void Skill2()
    {
        if (die == false)
        {
            if (_stt == status.run)
            {
                // In saiyan form no mana is spent. In normal form, too little mana returns before
                // any state changes.
                if (_sai == saiyan.nor)
                {
                    if (mana >= manaSkill2)
                    {
                        mana -= manaSkill2;
                        GamePlayUIMananger.Instance.manaPlayerSld.value = mana;
                    }
                    else
                    {
                        return;
                    }
                }
                SoundManager.Instance.PlaySound(SoundManager.Instance.skill2, true, 1f);
                _stt = status.skill2;
                skill1.SetActive(true);
                playerAnim.SetInteger("Condition", 1);
                StartCoroutine(DelaySkill2());
            }
        }
    }

    private IEnumerator DelaySkill2()
    {
        // The integer Random.Range excludes its maximum, so minObjectSkill 3 and maxObjectSkill 6
        // give 3 to 5 shots. Each shot deals a quarter of the skill's damage, fires 0.1 s after
        // the last, and is offset up to 0.6 units vertically.
        var numRand = Random.Range(minObjectSkill, maxObjectSkill);
        for (int i = 0; i < numRand; i++)
        {
            var obj = Instantiate(SkillManager.Instance.listSkillPlayer[posChar].skill[1], new Vector2(circleEffect.transform.position.x, circleEffect.transform.position.y + Random.Range(-0.6f,0.6f)), Quaternion.identity);
            obj.GetComponent<Rigidbody2D>().AddForce(Vector2.right.normalized * 10, ForceMode2D.Impulse);
            obj.GetComponent<skill1Control>().dame = CharacterData.Instance.currentChar.listSkill[1].damage / 4;
            yield return new WaitForSeconds(0.1f);
        }
        // The lock is only released after all shots are fired and timeDelaySkill2 has passed.
        yield return new WaitForSeconds(timeDelaySkill2);
        playerAnim.SetInteger("Condition", 0);
        skill1.SetActive(false);
        _stt = status.run;
    }

    /// <summary>
    /// Uses the same mana rule as Skill2, then shows the circle effect as a charge-up before
    /// DelayKameSkill fires.
    /// </summary>
    public void Skillkame()
    {
        if (die == false)
        {
            if (_stt == status.run)
            {
                if (_sai == saiyan.nor)
                {
                    if (mana >= manaSkill3)
                    {
                        mana -= manaSkill3;
                        GamePlayUIMananger.Instance.manaPlayerSld.value = mana;
                    }
                    else
                    {
                        return;
                    }
                }
                _stt = status.skill3;
                circleEffect.SetActive(true);
                SoundManager.Instance.PlaySound(SoundManager.Instance.skill3, true, 1f);
                StartCoroutine(DelayKameSkill());
            }
        }

    }

    /// <summary>
    /// The projectile appears after 1 s and is destroyed after 7 s. The lock is released after
    /// timeDelaySkill3, so if that delay is under 7 s a new skill can start while the projectile
    /// still exists.
    /// </summary>
    private IEnumerator DelayKameSkill()
    {
        yield return new WaitForSeconds(1);
        playerAnim.SetInteger("Condition", 1);
        GameObject item = Instantiate(SkillManager.Instance.listSkillPlayer[posChar].skill[2], circleEffect.transform.position, Quaternion.identity);
        item.GetComponent<Skill3Control>().dame = CharacterData.Instance.currentChar.listSkill[2].damage;
        Destroy(item,7);
        yield return new WaitForSeconds(timeDelaySkill3);
        playerAnim.SetInteger("Condition", 0);
        _stt = status.run;
        circleEffect.SetActive(false);
    }

    /// <summary>
    /// Fires immediately from EffSkillKame's position using the fourth skill entry, with the same
    /// mana rule as Skill2, and releases the lock after timeDelaySkill4.
    /// </summary>
    public void Skill4()
    {
        if (die == false)
        {
            if (_stt == status.run)
            {
                if (_sai == saiyan.nor)
                {
                    if (mana >= manaSkill4)
                    {
                        mana -= manaSkill4;
                        GamePlayUIMananger.Instance.manaPlayerSld.value = mana;
                    }
                    else
                    {
                        return;
                    }
                }
                _stt = status.skill4;
                playerAnim.SetInteger("Condition", 1);
                SoundManager.Instance.PlaySound(SoundManager.Instance.skill4, true, 1f);
                GameObject item = Instantiate(SkillManager.Instance.listSkillPlayer[posChar].skill[3], EffSkillKame.transform.position, Quaternion.identity);
                item.GetComponent<Skill3Control>().dame = CharacterData.Instance.currentChar.listSkill[3].damage;
                Destroy(item, 7);
                StartCoroutine(DelaySkill4());
            }
        }

    }

    private IEnumerator DelaySkill4()
    {
        yield return new WaitForSeconds(timeDelaySkill4);
        playerAnim.SetInteger("Condition", 0);
        _stt = status.run;
    }


    /// <summary>
    /// Leaves a "tele" effect at the old position, given (int)_sai (0 for nor, 1 for saiyan) and
    /// removed after 1 s. The new position is only applied on the next Update.
    /// </summary>
    public void Left()
    {
        if (_canMove == true && _canmoveLeft == true)
        {
            GameObject c = Instantiate(Resources.Load("tele"), transform.position, Quaternion.identity) as GameObject;
            c.GetComponentInChildren<telecontrol>().a = (int)_sai;
            Destroy(c, 1f);
            // _canmoveLeft is false at left, so the value never drops below left.
            _hor -= 1;

            this.audiS.Play();
        }
    }

    public void Right()
    {
        if (_canMove == true && _canmoveRight == true)
        {
            GameObject c = Instantiate(Resources.Load("tele"), transform.position, Quaternion.identity) as GameObject;
            c.GetComponentInChildren<telecontrol>().a = (int)_sai;
            Destroy(c, 1f);


            _hor += 1;
			this.audiS.Play();
        }
    }

    public void Up()
    {
        if (_canMove == true && _canmoveUp == true)
        {

            GameObject c = Instantiate(Resources.Load("tele"), transform.position, Quaternion.identity) as GameObject;
            c.GetComponentInChildren<telecontrol>().a = (int)_sai;
            Destroy(c, 1f);

            // top is the highest value, so moving up adds 1; _canmoveUp stops it at top.
            _pos += 1;
            this.audiS.Play();
        }

    }


    public void Down()
    {
        if (_canMove == true && _canmoveDown == true)
        {

            GameObject c = Instantiate(Resources.Load("tele"), transform.position, Quaternion.identity) as GameObject;
            c.GetComponentInChildren<telecontrol>().a = (int)_sai;
            Destroy(c, 1f);

            // bot is the lowest value, so moving down subtracts 1; _canmoveDown stops it at bot.
            _pos -= 1;
            this.audiS.Play();
        }

    }


    /// <summary>
    /// Each pickup is destroyed after use. For example, daumana with a maximum of 100 and mana at
    /// 70 gives min(70 + 50, 100) = 100; daumau does the same for heart, and dau fills both bars.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.transform.CompareTag("daumana"))
        {
            mana = Mathf.Min(mana + GamePlayUIMananger.Instance.manaPlayerSld.maxValue/2, GamePlayUIMananger.Instance.manaPlayerSld.maxValue);
            GamePlayUIMananger.Instance.manaPlayerSld.value = mana;
            Instantiate(Resources.Load("effDau"), transform.position, Quaternion.identity);
            Destroy(col.gameObject);
        }
        if (col.transform.CompareTag("daumau"))
        {
            heart = Mathf.Min(heart + GamePlayUIMananger.Instance.healthPlayerSld.maxValue / 2, GamePlayUIMananger.Instance.healthPlayerSld.maxValue);
            GamePlayUIMananger.Instance.healthPlayerSld.value = heart;
            Instantiate(Resources.Load("effDau"), transform.position, Quaternion.identity);
            Destroy(col.gameObject);
        }
        if (col.transform.CompareTag("dau"))
        {
            mana = GamePlayUIMananger.Instance.manaPlayerSld.maxValue;
            heart = GamePlayUIMananger.Instance.healthPlayerSld.maxValue;
            GamePlayUIMananger.Instance.manaPlayerSld.value = mana;
            GamePlayUIMananger.Instance.healthPlayerSld.value = heart;
            Instantiate(Resources.Load("effDau"), transform.position, Quaternion.identity);
            Destroy(col.gameObject);
        }
        // Both coin tags add the pickup's daucontrol.numAdd and spawn the coin effect at the
        // pickup's position.
        if (col.transform.CompareTag("gold"))
        {
			CoinManager.Instance.AddCoins(col.GetComponent<daucontrol>().numAdd);
			Instantiate(Resources.Load("coinEff"), col.transform.position,Quaternion.identity);
			Destroy(col.gameObject);

        }
		if (col.transform.CompareTag("bigcoin"))
		{
			CoinManager.Instance.AddCoins(col.GetComponent<daucontrol>().numAdd);
			Instantiate(Resources.Load("coinEff"), col.transform.position,Quaternion.identity);
			Destroy(col.gameObject);
		}
    }
}
