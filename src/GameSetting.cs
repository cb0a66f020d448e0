/*
 * Keeps one shared game-settings object. It loads the player configuration and the inventory pack
 * from PlayerPrefs, or from bundled JSON resources when PlayerPrefs has none. It builds the weapon
 * list from WeaponTableData and upgrades older saves step by step according to versionCode. Shop,
 * reward, equip and payment methods change playerConfiguration and userPack in memory, and many of
 * them then call save(), which writes both back to PlayerPrefs as JSON. Time checks turn stored
 * tick strings and the current local time into day numbers so that daily counters reset once per
 * day. Callers reach the object through GetInstance(), and several methods also call GetInstance()
 * internally instead of using this.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using DCGame;

public class GameSetting
{
    //半小时（60秒*30min）--活动持续半小时
    public const long cnWeaponRecommendDuration = 30 * 60;

    /// <summary>
    /// checkSpecialOffTime compares completeMissionsCount against this value. OnPaySuccess also
    /// passes the same constant as a plain amount: a daily purchase of 10, and 10 grenades.
    /// </summary>
    public const int specialOffShowedAfterMissionCount = 10;
    /// <summary>
    /// PlayerPrefs key that holds playerConfiguration as JSON. The constructor reads it; save(),
    /// reset() and the constructor's fallback paths write it.
    /// </summary>
    private const string PlayerConfigurationKey = "PlayerConfigurationKey";
    /// <summary>
    /// PlayerPrefs key that holds userPack as JSON. The constructor reads it; save(), reset(),
    /// reset15() and reset28() write it.
    /// </summary>
    private const string UserPackKey = "UserPackKey";

    /// <summary>
    /// The shared instance. It is assigned only after the constructor returns, so a GetInstance
    /// call made while the constructor is still running would build a second instance.
    /// </summary>
    private static GameSetting mGameSetting;
    public bool disableRight =false;
    public bool disablePop = false;
    public bool showExMissionRewardShowWord = true;
    public bool showExMissionReward = true;
    public bool showExMissionBigBuyBtn = false;
    public bool showExMissionBtnBuyWithMoney = true;
    public bool hasPopBigPack = false;
    public bool isInstallFreedom = false;
    public bool isShowOneMaoBtn = false;
    public bool isShowV53UpdateCompensatic = false;
    public bool isMM201501 = false;
    public bool isChris = false;
    public bool isShowBuyInShop = false;

    public bool hasShowCnWeaponRecommend = false;
    public bool hasShowOneMaoRecommend = false;
    public BANK_SOURCE bankSource;
    public long specialOffDuration;

    public WeaponConfiguration weaponConfiguration;
    public PlayerConfiguration playerConfiguration;
    public UserPack userPack;
    public StaticMissionContent staticMissionContent;
    public UserWeapon[] weapons;
    public WordManager wordManager;
    public DailyTaskController dailyTaskController;

    private UserWeapon _mainWeapon;
    private UserWeapon _secondWeapon;

    public string[] tips;
    /// <summary>
    /// The field initializer gives false, but the constructor sets this to true for every new
    /// instance.
    /// </summary>
    public bool notShowAdThisSession = false;
    public int completeMissionThisSession = 0;
    public bool notShowFirstPurchaseBonusThisSession = true;
    public bool hasShowedRateThisSession = false;

    public int failTimes;
    /// <summary>
    /// Local DateTime ticks (100 ns units) of the first launch. They are stored as decimal text
    /// under "firstOpenDate" and read by canShowVungle and checkDailyRewardTime.
    /// </summary>
    public long firstOpenDate;

    /// <summary>
    /// Set to true by checkSpecialOffTime when it starts a new offer. Nothing in this class sets it
    /// back to false.
    /// </summary>
    public bool needPopupSpecialOff;
    /// <summary>
    /// Filled by updateIMSI. checkPurchasePayment compares it with "EGAME" to move some payment
    /// indices.
    /// </summary>
    public String IMSI;
    /// <summary>
    /// Result of checkDailyRewardTime: a 1-based day count since the first launch, or -1 when there
    /// is no reward day to claim.
    /// </summary>
    public int dayOfDailyReward;

    public bool isPurchseShowGet = false;

    public bool isPurchaseShowShort = false;//shop显示钱不够一只10包

    public bool isExBuyBtnShowDetial = false;
    public bool isShowMoreGame = false;
    public bool hasShowAKFailFirstTime = false;
    public float inforAlpha = 0.9f;
    public Color infoColor = Color.white;
    public float infoSize = 1f;

    public int vungleShowedState = 0;


    /// <summary>
    /// Created on first access by the levelupAwardConfiguration getter.
    /// </summary>
    private LevelupAwardConfiguration _levelupAwardConfiguration;

    /// <summary>
    /// Private, so instances come only from GetInstance() and refreshGameSetting(). The order of
    /// steps matters. The pack and player data are loaded before the tutorial resets, because the
    /// reset methods use them. Missions are loaded before missionPrecess is sized. Weapons are
    /// built before main and second are picked. dailyTaskController exists before checkTime() runs.
    /// The version migrations run last, and setNewVersion() then stamps the current versionCode.
    /// </summary>
    private GameSetting()
    {
        // Unity's GetString returns an empty string for a missing key. A missing, empty or
        // non-numeric value therefore leads to recording the current time below.
        String firstOpenDateString = PlayerPrefs.GetString("firstOpenDate");
        bool shouldSetFirstOpenDate = true;
        if (firstOpenDateString != null && firstOpenDateString.Length > 0)
        {
            shouldSetFirstOpenDate = false;
            try
            {
                firstOpenDate = long.Parse(firstOpenDateString);
            }
            catch (Exception)
            {
                shouldSetFirstOpenDate = true;
            }
        }
        if (shouldSetFirstOpenDate)
        {

            // The value is stored at once so that later launches reuse the same first-open time.
            firstOpenDate = DateTime.Now.ToLocalTime().Ticks;
            PlayerPrefs.SetString("firstOpenDate", firstOpenDate.ToString());
        }
        Debug.Log("firstOpenDate:" + firstOpenDate);
        ThirdPartUtil.CountlyEvent("GAME_LANCH");

        isInstallFreedom = false;

        hasShowedRateThisSession = false;

        vungleShowedState = 0;

        completeMissionThisSession = 0;
        notShowAdThisSession = true;
        notShowFirstPurchaseBonusThisSession = true;

        // PlayerPrefs wins over the bundled "pack" resource. A pack read from the resource is not
        // written to PlayerPrefs here; it gets there on the next save().
        String userPackString;
        if (PlayerPrefs.HasKey(UserPackKey))
        {
            userPackString = PlayerPrefs.GetString(UserPackKey);
            Debug.Log("Read UserPackString from PlayerPrefs:" + userPackString);
        }
        else
        {
            TextAsset packTextAsset = (TextAsset)Resources.Load("pack", typeof(TextAsset));
            if (packTextAsset == null)
            {
                Debug.LogError("pack not exists");
            }
            userPackString = packTextAsset.text;
            Debug.Log("Read userPackString from file:" + userPackString);
        }
        // If the stored pack JSON cannot be mapped to UserPack, the bundled "pack" resource
        // replaces it.
        try
        {
            JsonReader reader = new JsonReader(userPackString);
            reader.SkipNonMembers = true;
            userPack = JsonMapper.ToObject<UserPack>(reader);
        }
        catch (Exception e)
        {
            Debug.LogError("Pack error:" + e);
            TextAsset packTextAsset = (TextAsset)Resources.Load("pack", typeof(TextAsset));
            JsonReader reader = new JsonReader(packTextAsset.text);
            reader.SkipNonMembers = true;
            userPack = JsonMapper.ToObject<UserPack>(reader);
        }


        Debug.Log("userPack:" + userPack.pack.Length);


        // When PlayerPrefs has no player configuration, the bundled "player" JSON is used and
        // written to PlayerPrefs straight away.
        String playerConfigurationString;
        if (PlayerPrefs.HasKey(PlayerConfigurationKey))
        {
            playerConfigurationString = PlayerPrefs.GetString(PlayerConfigurationKey);
            Debug.Log("Read PlayerConfigurationKey from PlayerPrefs:" + playerConfigurationString);
        }
        else
        {
            TextAsset playerTextAsset = (TextAsset)Resources.Load("player", typeof(TextAsset));
            if (playerTextAsset == null)
            {
                Debug.LogError("player configuration not exists");
            }
            playerConfigurationString = playerTextAsset.text;
            Debug.Log("Read playerConfigurationString from file:" + playerConfigurationString);
            PlayerPrefs.SetString(PlayerConfigurationKey, playerConfigurationString);
        }
        try
        {
            JsonReader reader = new JsonReader(playerConfigurationString);
            reader.SkipNonMembers = true;
            playerConfiguration = JsonMapper.ToObject<PlayerConfiguration>(reader);
            // Stored gold and cash are kept at four times the real value minus one (see save()).
            // (x + 1) / 4 reverses that: a stored gold of 79 gives (79 + 1) / 4 = 20.
            playerConfiguration.resource = new Resource((playerConfiguration.gold + 1) / 4, (playerConfiguration.cash + 1) / 4);
        }
        catch (Exception e)
        {
            // When the stored configuration fails to load, the player falls back to the bundled
            // state. The bundled player JSON is re-read and written back, chrisResource is zeroed,
            // and the pack parsed above is also replaced with the bundled pack.
            Debug.LogError(e);
            TextAsset playerTextAsset = (TextAsset)Resources.Load("player", typeof(TextAsset));
            if (playerTextAsset == null)
            {
                Debug.LogError("player configuration not exists");
            }
            playerConfigurationString = playerTextAsset.text;
            PlayerPrefs.SetString(PlayerConfigurationKey, playerConfigurationString);
            JsonReader reader = new JsonReader(playerConfigurationString);
            reader.SkipNonMembers = true;
            playerConfiguration = JsonMapper.ToObject<PlayerConfiguration>(reader);
            playerConfiguration.resource = new Resource((playerConfiguration.gold + 1) / 4, (playerConfiguration.cash + 1) / 4);
            playerConfiguration.chrisResource = new ChrisResource(0, 0, 0, 0);
            playerTextAsset = (TextAsset)Resources.Load("pack", typeof(TextAsset));
            if (playerTextAsset == null)
            {
                Debug.LogError("pack not exists");
            }
            userPackString = playerTextAsset.text;
            reader = new JsonReader(userPackString);
            reader.SkipNonMembers = true;
            userPack = JsonMapper.ToObject<UserPack>(reader);
        }

        //仅对通过旧教学的玩家操作 兼容旧教学
        if (playerConfiguration.tutorialsState >= 0 && playerConfiguration.tutorialsState < 15)
        {
            // reset() then replaces playerConfiguration with the bundled one and calls
            // PlayerPrefs.DeleteAll. The tutorial state afterwards is whatever the bundled
            // "player" resource holds, and stored keys such as "firstOpenDate" and
            // "isNotification" are removed. The firstOpenDate field already in memory is kept.
            playerConfiguration.tutorialsState = 1;
            reset();
        }
        // Ranges are exclusive, so states 15, 28 and 48 and above are left as they are. For
        // example, 20 becomes 15 through reset15() and 30 becomes 28 through reset28().
        if (playerConfiguration.tutorialsState>15 && playerConfiguration.tutorialsState<28)
        {
            playerConfiguration.tutorialsState = 15;
            reset15();
        }
        if (playerConfiguration.tutorialsState > 28 && playerConfiguration.tutorialsState < 48)
        {
            playerConfiguration.tutorialsState = 28;
            reset28();
        }
        // Receives this because mGameSetting is still null at this point.
        staticMissionContent = new StaticMissionContent(this);
        //初始化关卡

        if (playerConfiguration.missionPrecess == null)
        {
            // Gives one completion flag per mission, all false, when the save holds none.
            playerConfiguration.missionPrecess = new bool[staticMissionContent.missions.Length];
        }

        string weaponConfigurationString;
        // Weapon configuration always comes from the bundled resource and is never read from
        // PlayerPrefs.
        TextAsset weaponTextAsset = (TextAsset)Resources.Load("weapon", typeof(TextAsset));
        if (weaponTextAsset == null)
        {
            Debug.LogError("player configuration not exists");
        }
        weaponConfigurationString = weaponTextAsset.text;
        Debug.Log("weapon:" + weaponConfigurationString);
        JsonReader weaponReader = new JsonReader(weaponConfigurationString);
        weaponReader.SkipNonMembers = true;
        weaponConfiguration = JsonMapper.ToObject<WeaponConfiguration>(weaponReader);

        // Collects the distinct weapon ids in the order they first appear in the table. Each id
        // may span several rows, one per upgrade level.
        WeaponTableData weaponData = new WeaponTableData();
        List<string> weaponIdList = new List<string>();
        for (int i = 0; i < weaponData.rows.Length; i++)
        {
            WeaponTableData.WeaponTableDataRow row = weaponData.rows[i];
            if (!weaponIdList.Contains(row.id))
            {
                weaponIdList.Add(row.id);
            }
        }

        weapons = new UserWeapon[weaponIdList.Count];
        for (int i = 0; i < weaponIdList.Count; i++)
        {
            String id = weaponIdList[i];
            WeaponConfiguration.Weapon weapon = new WeaponConfiguration.Weapon();
            // Gathers every table row for this id; each row describes one level of the weapon.
            List<WeaponTableData.WeaponTableDataRow> rows = new List<WeaponTableData.WeaponTableDataRow>();
            for (int j = 0; j < weaponData.rows.Length; j++)
            {
                if (weaponData.rows[j].id == id)
                {
                    rows.Add(weaponData.rows[j]);
                }
            }
            // Fields shared across all levels of the weapon are taken from the first matching row.
            weapon.id = rows[0].id;
            weapon.name = rows[0].name;
            weapon.showName = rows[0].showName;
            weapon.description = rows[0].description;
            weapon.pricePerClip = rows[0].pricePerClip;
            weapon.buyClipCount = rows[0].buyClipCount;
            weapon.feature = rows[0].feature;
            // The property array has one slot per row and is indexed by row.level. The levels of
            // one id must therefore be exactly 0 to rows.Count - 1. A larger level throws, and a
            // repeated level leaves another slot null.
            weapon.property = new WeaponConfiguration.WeaponProperty[rows.Count];
            for (int index = 0; index < rows.Count; index++)
            {
                var row = rows[index];
                WeaponConfiguration.WeaponProperty wp = new WeaponConfiguration.WeaponProperty();
                wp.acc = row.acc;
                wp.ammo = row.ammo;
                wp.cash = row.cash;
                wp.damage = row.damage;
                wp.fireRate = row.fireRate;
                wp.gold = row.gold;
                wp.reloadRate = row.reloadRate;
                wp.unlockCash = row.unlockCash;
                wp.unlockGold = row.unlockGold;
                wp.unlockLevel = row.unlockLevel;
                wp.Rdamage = row.Rdamage;
                wp.RfireRate = row.RfireRate;
                wp.RreloadRate = row.RreloadRate;
                wp.Rammo = row.Rammo;
                wp.Racc = row.Racc;
                wp.oneKeyMaxGold = row.oneKeyMaxGold;
                weapon.property[row.level] = wp;
            }
            weapons[i] = new UserWeapon(weapon, this);
        }




        // Assigning through the mainWeapon and secondWeapon setters also writes the ids back and
        // calls save(). If both ids are the same, the second assignment takes the swap branch, so
        // main ends up with whatever second held before (null at this point).
        String leftId = playerConfiguration.leftWeapon.itemId;
        String rightId = playerConfiguration.rightWeapon.itemId;
        foreach (UserWeapon uw in weapons)
        {
            if (uw.id == leftId)
            {
                mainWeapon = uw;
            }
            if (uw.id == rightId)
            {
                secondWeapon = uw;
            }
        }
        // Each line of the bundled "tips" text becomes one tip.
        TextAsset tipsTextAsset = (TextAsset)Resources.Load("tips", typeof(TextAsset));
        if (tipsTextAsset == null)
        {
            Debug.LogError("tips configuration not exists");
        }
        string[] tempTips = tipsTextAsset.text.Split('\n');
        // Only one trailing empty element is dropped. For example, "a\nb\n" splits into
        // ["a","b",""] and gives the tips ["a","b"].
        if (tempTips[tempTips.Length - 1].Length <= 0)
        {
            tips = new string[tempTips.Length - 1];
        }
        else
        {
            tips = new string[tempTips.Length];
        }
        for (int i = 0; i < tips.Length; i++)
        {
            tips[i] = tempTips[i];
        }
        Debug.Log("tips:" + tips.Length);
        wordManager = new WordManager();
        // This must be created before checkTime() below, which calls
        // dailyTaskController.checkTime().
        dailyTaskController = new DailyTaskController(this);
        // The eight recommended items are filled in a fixed order only when the loaded array has
        // exactly 8 entries; otherwise they stay as loaded.
        if (weaponConfiguration.failRecommendItems.Length == 8)
        {
            weaponConfiguration.failRecommendItems[0].item = weaponConfiguration.headLargen;
            weaponConfiguration.failRecommendItems[1].item = weaponConfiguration.timeFreeze;
            weaponConfiguration.failRecommendItems[2].item = weaponConfiguration.zombieAttractTarget;
            weaponConfiguration.failRecommendItems[3].item = weaponConfiguration.burnGrenade;
            weaponConfiguration.failRecommendItems[4].item = weaponConfiguration.goldenClip;
            weaponConfiguration.failRecommendItems[5].item = weaponConfiguration.goldenBullet;
            weaponConfiguration.failRecommendItems[6].item = weaponConfiguration.bulletProofs[2];
            weaponConfiguration.failRecommendItems[7].item = weaponConfiguration.gloves[2];
        }
        else
        {
            Debug.LogError("FailRecommendItem num not 8:"+weaponConfiguration.failRecommendItems.Length);
        }


        // Runs the daily-reset checks once at startup. Some migrations below call it again after
        // changing stored times.
        checkTime();

        //升级处理分界线
        //修改兼容旧教学带来的任务错位（inserted 5）
        if (playerConfiguration.versionCode < 5 && playerConfiguration.completeMissionsCount >= 2)//存在记录
        {
            // Keeps flags 0 and 1, moves each later flag i to i + 5, and marks slots 2 to 6 as
            // done. For example, old [T,T,T,F] becomes [T,T,T,T,T,T,T,T,F,...], because old index
            // 2 lands on 7 and old index 3 on 8. Old flags whose new index falls past the mission
            // count are dropped.
            bool[] newMissionPrecess = new bool[staticMissionContent.missions.Length];
            for (int i = 0; i < playerConfiguration.missionPrecess.Length; i++)
            {
                if (i < 2)
                {
                    newMissionPrecess[i] = playerConfiguration.missionPrecess[i];
                }
                else
                {
                    if (i + 5 < newMissionPrecess.Length)
                    {
                        newMissionPrecess[i + 5] = playerConfiguration.missionPrecess[i];
                    }
                }
            }
            for (int i = 2; i < 7; i++)
            {
                newMissionPrecess[i] = true;
            }
            playerConfiguration.missionPrecess = newMissionPrecess;
        }
        // Each migration block is independent. An old save passes through every block whose
        // threshold is above its versionCode, in ascending order.
        if (playerConfiguration.versionCode < 6)
        {
            Debug.Log("playerConfiguration.versionCode<6");
            playerConfiguration.spinnerItemList = null;
        }

        if (playerConfiguration.versionCode < 8)
        {
            Debug.Log("playerConfiguration.versionCode<8");
            playerConfiguration.missionInfoList = null;
        }

        if (playerConfiguration.versionCode < 9)
        {
            Debug.Log("playerConfiguration.versionCode<9");
            playerConfiguration.missionInfoList = null;
        }//***clear daily task***
        if (playerConfiguration.versionCode < 11)
        {
            // "0" parses as tick 0, so the following checkTime treats the daily task data as
            // belonging to an earlier day.
            playerConfiguration.lastChekDailyTaskTime = "0";
            checkTime();
        }
        if (playerConfiguration.versionCode < 14)
        {
            Debug.Log("playerConfiguration.versionCode<14");
            playerConfiguration.missionInfoList = null;
        }
        if (playerConfiguration.versionCode < 60)
        {
            //MissionConfig中关卡数量增加至65，之前记录中41--65关均应为未解锁状态
            Debug.Log("playerConfiguration.versionCode<60");
            // Any negative component resets all four to zero before the later additions run.
            if (playerConfiguration.chrisResource.gingerbread < 0 ||
                                        playerConfiguration.chrisResource.hat < 0 ||
                                        playerConfiguration.chrisResource.snow < 0 ||
                                        playerConfiguration.chrisResource.tree < 0)
            {
                playerConfiguration.chrisResource = new ChrisResource(0, 0, 0, 0);
            }

            playerConfiguration.missionInfoList = null;//不为空，可能存在的41--65关节点出错
            Debug.LogError("HEREEEEE");
        }
        if (playerConfiguration.versionCode < 80)
        {
            Debug.Log("playerConfiguration.versionCode<80");
            playerConfiguration.canRecieveV53Update = true;
        }
        if (playerConfiguration.versionCode < 90)
        {
            Debug.Log("playerConfiguration.versionCode<90");
            playerConfiguration.canRecieveV90Update = true;
            // Adds to the existing chrisResource instead of replacing it, so a save that passes
            // through both blocks gets zero plus this amount.
            playerConfiguration.chrisResource += new ChrisResource(3, 3, 3, 1);
        }

        // Must run after the migrations; otherwise the versionCode checks above would already see
        // the new value.
        setNewVersion();
    }

    /// <summary>
    /// 设置主武器
    /// </summary>
    public UserWeapon mainWeapon
    {
        get
        {
            return _mainWeapon;
        }
        // Three cases apply. A weapon that is in neither slot replaces the main one. The current
        // second weapon swaps places with main. The current main weapon leaves both unchanged.
        // Both ids are then copied into the configuration and saved.
        set
        {
            if (value != _mainWeapon && value != _secondWeapon)
            {
                _mainWeapon = value;
            }
            //如果要设置主武器的武器等于副武器，就交换两个武器
            if (value == _secondWeapon)
            {
                _secondWeapon = _mainWeapon;
                _mainWeapon = value;
            }
            //存储
            if (_mainWeapon != null)
            {
                playerConfiguration.leftWeapon.itemId = _mainWeapon.id;
            }
            if (_secondWeapon != null)
            {
                playerConfiguration.rightWeapon.itemId = _secondWeapon.id;
            }
            save();
        }
    }

    /// <summary>
    /// 设置副武器
    /// </summary>
    public UserWeapon secondWeapon
    {
        get
        {
            return _secondWeapon;
        }
        set
        {
            // Mirror of the mainWeapon setter. A weapon in neither slot replaces second, the
            // current main weapon swaps places with second, and the current second weapon changes
            // nothing.
            if (value != _mainWeapon && value != _secondWeapon)
            {
                _secondWeapon = value;
            }
            //如果要设置副武器的武器等于主武器，就交换两个武器
            if (value == _mainWeapon)
            {
                _mainWeapon = _secondWeapon;
                _secondWeapon = value;
            }
            //存储
            if (_mainWeapon != null)
            {
                playerConfiguration.leftWeapon.itemId = _mainWeapon.id;
            }
            if (_secondWeapon != null)
            {
                playerConfiguration.rightWeapon.itemId = _secondWeapon.id;
            }
            save();
        }
    }

    /// <summary>
    /// Stored directly in PlayerPrefs as 1 or 0. A missing key reads as 0, which gives false.
    /// </summary>
    public bool isNotification
    {
        get
        {
            return PlayerPrefs.GetInt("isNotification") == 1;
        }
        set
        {
            PlayerPrefs.SetInt("isNotification", value ? 1 : 0);
        }
    }
    /// <summary>
    /// Built on first access and reused afterwards.
    /// </summary>
    public LevelupAwardConfiguration levelupAwardConfiguration
    {
        get
        {
            if (_levelupAwardConfiguration == null)
            {
                _levelupAwardConfiguration = new LevelupAwardConfiguration();
            }
            return _levelupAwardConfiguration;
        }
    }
    /// <summary>
    /// Copies versionCode from the bundled "player" JSON, which marks the migrations as done. The
    /// new value reaches PlayerPrefs only on the next save().
    /// </summary>
    private void setNewVersion()
    {
        TextAsset playerTextAsset = (TextAsset)Resources.Load("player", typeof(TextAsset));
        if (playerTextAsset == null)
        {
            Debug.LogError("player configuration not exists");
        }
        string newPlayerConfigurationString = playerTextAsset.text;
        JsonReader reader = new JsonReader(newPlayerConfigurationString);
        reader.SkipNonMembers = true;
        PlayerConfiguration newPlayerConfiguration = JsonMapper.ToObject<PlayerConfiguration>(reader);
        playerConfiguration.versionCode = newPlayerConfiguration.versionCode;
    }

    /// <summary>
    /// Creates the instance on first call and returns the same object afterwards, until
    /// refreshGameSetting() replaces it.
    /// </summary>
    public static GameSetting GetInstance()
    {
        if (mGameSetting == null)
        {
            mGameSetting = new GameSetting();
        }
        return mGameSetting;
    }

    /// <summary>
    /// Writes the pack and then the player configuration to PlayerPrefs and flushes. Either part is
    /// skipped when it is null.
    /// </summary>
    public void save()
    {
        if (userPack != null)
        {
            String saveUserPackString = JsonMapper.ToJson(userPack);
            PlayerPrefs.SetString(UserPackKey, saveUserPackString);
            Debug.Log("userPackString:" + saveUserPackString);
        }
        // Before serializing, gold and cash are re-encoded from resource: a resource gold of 20 is
        // stored as 20 * 4 - 1 = 79, which the loaders decode back to 20.
        if (playerConfiguration != null)
        {
            //资源存储进行4倍压缩
            playerConfiguration.gold = playerConfiguration.resource.gold * 4 - 1;
            playerConfiguration.cash = playerConfiguration.resource.cash * 4 - 1;
            String savePlayerConfigurationString = JsonMapper.ToJson(playerConfiguration);
            PlayerPrefs.SetString(PlayerConfigurationKey, savePlayerConfigurationString);
            Debug.Log("playerConfigurationString:" + savePlayerConfigurationString);
            Debug.Log("SAVE IN KEY:" + PlayerPrefs.GetString(PlayerConfigurationKey));
        }
        // Flushes PlayerPrefs to disk; the SetString calls above only update them in memory.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Wipes every PlayerPrefs key and reloads player and pack from the bundled "player" and "pack"
    /// resources, writing both back. Fields such as weapons and staticMissionContent are not
    /// rebuilt, and PlayerPrefs.Save is not called here.
    /// </summary>
    public void reset()
    {
        Debug.LogError("RESET");
        //初始化清零
        PlayerPrefs.DeleteAll();
        //player
        String playerConfigurationString;
        TextAsset playerTextAsset = (TextAsset)Resources.Load("player", typeof(TextAsset));
        if (playerTextAsset == null)
        {
            Debug.LogError("weapon configuration not exists");
        }
        playerConfigurationString = playerTextAsset.text;
        PlayerPrefs.SetString(PlayerConfigurationKey, playerConfigurationString);
        JsonReader reader = new JsonReader(playerConfigurationString);
        reader.SkipNonMembers = true;
        playerConfiguration = JsonMapper.ToObject<PlayerConfiguration>(reader);
        playerConfiguration.resource = new Resource((playerConfiguration.gold + 1) / 4, (playerConfiguration.cash + 1) / 4);
        //pack
        String userPackString;
        TextAsset packTextAsset = (TextAsset)Resources.Load("pack", typeof(TextAsset));
        if (packTextAsset == null)
        {
            Debug.LogError("pack not exists");
        }
        userPackString = packTextAsset.text;
        PlayerPrefs.SetString(UserPackKey, userPackString);
        reader = new JsonReader(userPackString);
        reader.SkipNonMembers = true;
        userPack = JsonMapper.ToObject<UserPack>(reader);
    }
    /// <summary>
    /// Edits the current configuration in place instead of reloading it. It equips weapon id
    /// "20001", clears the grenade and first item slot, and un-completes missions 0 and 1. It needs
    /// missionPrecess and itemSlots to already hold at least two and one entries.
    /// </summary>
    public void reset15()
    {
        String leftId = "20001";
        playerConfiguration.leftWeapon.itemId = leftId;
        playerConfiguration.grenade.itemId = string.Empty;
        playerConfiguration.itemSlots[0].itemId = string.Empty;
        playerConfiguration.cash = 400;
        playerConfiguration.gold = 80;
        playerConfiguration.tutorialsState = 15;
        playerConfiguration.missionPrecess[0] = false;
        playerConfiguration.missionPrecess[1] = false;
        // Derives resource from the raw values just set: gold 80 gives (80 + 1) / 4 = 20 and cash
        // 400 gives (400 + 1) / 4 = 100.
        playerConfiguration.resource = new Resource((playerConfiguration.gold + 1) / 4, (playerConfiguration.cash + 1) / 4);
        //player
        String playerConfigurationString;
        TextAsset playerTextAsset = (TextAsset)Resources.Load("player", typeof(TextAsset));
        if (playerTextAsset == null)
        {
            Debug.LogError("weapon configuration not exists");
        }
        playerConfigurationString = playerTextAsset.text;
        JsonReader reader = new JsonReader(playerConfigurationString);
        reader.SkipNonMembers = true;
        PlayerConfiguration newPlayerConfiguration = JsonMapper.ToObject<PlayerConfiguration>(reader);
        // Only versionCode is taken from the bundled configuration. The edited player
        // configuration is not written to PlayerPrefs here, but the "pack15" pack is.
        playerConfiguration.versionCode = newPlayerConfiguration.versionCode;
        //pack
        String userPackString;
        TextAsset packTextAsset = (TextAsset)Resources.Load("pack15", typeof(TextAsset));
        if (packTextAsset == null)
        {
            Debug.LogError("pack not exists");
        }
        userPackString = packTextAsset.text;
        PlayerPrefs.SetString(UserPackKey, userPackString);
        reader = new JsonReader(userPackString);
        reader.SkipNonMembers = true;
        userPack = JsonMapper.ToObject<UserPack>(reader);
    }
    /// <summary>
    /// Same as reset15() except that mission 0 stays completed, the tutorial state is 28, and the
    /// pack comes from "pack28".
    /// </summary>
    public void reset28()
    {
        String leftId = "20001";
        playerConfiguration.leftWeapon.itemId = leftId;
        playerConfiguration.grenade.itemId = string.Empty;
        playerConfiguration.itemSlots[0].itemId = string.Empty;
        playerConfiguration.cash = 3464;
        playerConfiguration.gold = 80;
        playerConfiguration.tutorialsState = 28;
        playerConfiguration.missionPrecess[0] = true;
        playerConfiguration.missionPrecess[1] = false;
        // Integer division: cash 3464 gives (3464 + 1) / 4 = 866, and gold 80 gives 20.
        playerConfiguration.resource = new Resource((playerConfiguration.gold + 1) / 4, (playerConfiguration.cash + 1) / 4);
        //player
        String playerConfigurationString;
        TextAsset playerTextAsset = (TextAsset)Resources.Load("player", typeof(TextAsset));
        if (playerTextAsset == null)
        {
            Debug.LogError("weapon configuration not exists");
        }
        playerConfigurationString = playerTextAsset.text;
        JsonReader reader = new JsonReader(playerConfigurationString);
        reader.SkipNonMembers = true;
        PlayerConfiguration newPlayerConfiguration = JsonMapper.ToObject<PlayerConfiguration>(reader);
        playerConfiguration.versionCode = newPlayerConfiguration.versionCode;
        //pack
        String userPackString;
        TextAsset packTextAsset = (TextAsset)Resources.Load("pack28", typeof(TextAsset));
        if (packTextAsset == null)
        {
            Debug.LogError("pack not exists");
        }
        userPackString = packTextAsset.text;
        PlayerPrefs.SetString(UserPackKey, userPackString);
        reader = new JsonReader(userPackString);
        reader.SkipNonMembers = true;
        userPack = JsonMapper.ToObject<UserPack>(reader);
    }
    public void refreshGameSetting()
    {
        // Builds a fresh instance from PlayerPrefs and replaces the shared one. References already
        // held to the old instance keep pointing at it.
        mGameSetting = new GameSetting();
    }

    /// <summary>
    /// 根据id获取一个packitem
    /// </summary>
    public UserPack.PackItem GetPackItem(String id)
    {
        // Linear search that returns the first entry with this id, or null.
        foreach (UserPack.PackItem item in userPack.pack)
        {
            if (item.id == id)
            {
                return item;
            }
        }
        return null;
    }


    /// <summary>
    /// 添加一个packitem
    /// </summary>
    public void addPackItem(UserPack.PackItem item)
    {
        // Copies the pack array, appends the item and stores a new array. The item object itself
        // goes in, so later changes to it show in the pack.
        ArrayList packFileList = new ArrayList(userPack.pack);
        packFileList.Add(item);
        userPack.pack = (UserPack.PackItem[])(packFileList.ToArray(typeof(UserPack.PackItem)));
        Debug.Log("addPackItem:" + userPack.pack.Length + " item:" + item.id);
        save();
    }

    /// <summary>
    /// 当前包裹中指定物品数量
    /// </summary>
    public int getPackItemNum(String id)
    {
        // Count of the first entry with this id, or 0 when there is none.
        foreach (UserPack.PackItem item in userPack.pack)
        {
            if (item.id == id)
            {
                return item.num;
            }
        }
        return 0;
    }

    /// <summary>
    /// 根据武器名称获取武器
    /// </summary>
    public UserWeapon weaponWithName(String name)
    {
        // First weapon whose name matches exactly, or null.
        foreach (UserWeapon weapon in weapons)
        {
            if (weapon.name == name)
            {
                return weapon;
            }
        }
        return null;
    }

    /// <summary>
    /// 根据武器id获取武器
    /// </summary>
    public UserWeapon weaponWithId(String id)
    {
        // First weapon whose id matches, or null.
        foreach (UserWeapon weapon in weapons)
        {
            if (weapon.id == id)
            {
                return weapon;
            }
        }
        return null;
    }


    /// <summary>
    /// 买角色
    /// </summary>
    public bool buyCharacter(WeaponConfiguration.ShopItem item)
    {
        // Charges the cost only when Resource's >= comparison allows it. Returns false and changes
        // nothing otherwise.
        if (playerConfiguration.resource >= item.resource)
        {
            playerConfiguration.resource -= item.resource;
            // Appends a new entry with count 1 without looking for an existing one. GetPackItem
            // and getPackItemNum return the first entry for an id.
            addPackItem(new UserPack.PackItem(item.id, 1, 0));
            ThirdPartUtil.CountlyEvent("BUY_ITEM", item.name, playerConfiguration.completeMissionsCount.ToString());
            // DCCoin.lost is reported only while the remaining gold is below 9999. The same check
            // appears in buyItems, unlockSlot and buyAmmo.
            if (GetInstance().playerConfiguration.resource.gold < 9999)
            {
				DCCoin.lost(item.name, "gold", item.gold, playerConfiguration.resource.gold);
				DCCoin.lost(item.name, "cash", item.cash, playerConfiguration.resource.cash);
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 装备一个角色物品（防弹衣、手套、金弹夹、金子弹）
    /// </summary>
    public void equipCharacter(WeaponConfiguration.ShopItem item)
    {
        // The type checks are not exclusive; each type the item matches sets its own slot. The
        // configuration is saved in every case.
        if (item is WeaponConfiguration.BulletProof)
        {
            playerConfiguration.bulletProof.itemId = item.id;
        }
        if (item is WeaponConfiguration.Glove)
        {
            playerConfiguration.glove.itemId = item.id;
        }
        if (item is WeaponConfiguration.GoldenClip)
        {
            playerConfiguration.goldenClip.itemId = item.id;
        }
        if (item is WeaponConfiguration.GoldenBullet)
        {
            playerConfiguration.goldenBullet.itemId = item.id;
        }
        save();
    }
    /// <summary>
    /// 奖励换装，若原来位置没装，则装上。
    /// </summary>
    /// <param name="item"></param>
    public void tryEquipCharacter(WeaponConfiguration.ShopItem item)
    {
        // Fills a slot only when its id is null or empty, so an item already worn is never
        // replaced. It saves even when nothing changed.
        if (item is WeaponConfiguration.BulletProof)
        {
            if (playerConfiguration.bulletProof.itemId == null || playerConfiguration.bulletProof.itemId.Length <= 0)
            {
                playerConfiguration.bulletProof.itemId = item.id;
            }
        }
        if (item is WeaponConfiguration.Glove)
        {
           if( playerConfiguration.glove.itemId == null || playerConfiguration.glove.itemId.Length <= 0)
            { 
                playerConfiguration.glove.itemId = item.id;
            }
        }
        if (item is WeaponConfiguration.GoldenClip)
        {
            if (playerConfiguration.goldenClip.itemId == null || playerConfiguration.goldenClip.itemId.Length <= 0)
            {
                playerConfiguration.goldenClip.itemId = item.id;
            }
        }
        if (item is WeaponConfiguration.GoldenBullet)
        {
            if (playerConfiguration.goldenBullet.itemId == null || playerConfiguration.goldenBullet.itemId.Length <= 0)
            {
                playerConfiguration.goldenBullet.itemId = item.id;
            }
        }
        save();
    }

    /// <summary>
    /// 买物品
    /// </summary>
    public bool buyItems(WeaponConfiguration.ShopItem item, int num)
    {
        // The total cost is item.resource * num; nothing is charged or added when the player
        // cannot afford it.
        if (playerConfiguration.resource >= item.resource * num)
        {
            playerConfiguration.resource = playerConfiguration.resource - item.resource * num;
            UserPack.PackItem packItem = GetPackItem(item.id);
            if (packItem == null)
            {
                packItem = new UserPack.PackItem();
                packItem.id = item.id;
                packItem.num = 0;
                packItem.level = 0;
                // addPackItem stores this same object, so the count added on the next line also
                // changes the entry in the pack.
                addPackItem(packItem);
            }
            packItem.num += num;
            ThirdPartUtil.CountlyEvent("BUY_ITEM", item.name, playerConfiguration.completeMissionsCount.ToString());
            // Reports one DCCoin.lost pair per unit bought, each with the unit price and the
            // balance left after the whole purchase.
            for (int i = 0; i < num;i++ )
            {
                if (GetInstance().playerConfiguration.resource.gold < 9999)
                {
					DCCoin.lost(item.name, "gold", item.gold, playerConfiguration.resource.gold);
					DCCoin.lost(item.name, "cash", item.cash, playerConfiguration.resource.cash);
                }

            }
            save();
            return true;
        }
        return false;
    }

    /// <summary>
    /// 奖励物品 
    /// </summary>
    public void rewardItems(WeaponConfiguration.ShopItem item, int num)
    {
		// Same pack update as buyItems, without any cost or check.
		UserPack.PackItem packItem = GetPackItem (item.id);
		if (packItem == null) {
			packItem = new UserPack.PackItem ();
			packItem.id = item.id;
			packItem.num = 0;
			packItem.level = 0;
			addPackItem (packItem);
		}
		packItem.num += num;
        save();
    }

    /// <summary>
    /// 买装备栏
    /// </summary>
    public bool unlockSlot(PlayerConfiguration.EquipSlot slot)
    {
        // Marks the slot unlocked after charging its resource. Unlocking the right weapon slot
        // also switches on shouldShowSwitchBtnHelper.
        if (playerConfiguration.resource >= slot.resource)
        {
            playerConfiguration.resource = playerConfiguration.resource - slot.resource;
            slot.unlockState = 1;
            if (slot == playerConfiguration.rightWeapon)
            {
                playerConfiguration.shouldShowSwitchBtnHelper = true;
            }
            save();
            ThirdPartUtil.CountlyEvent("UNLOCK_SLOT");
            if (GetInstance().playerConfiguration.resource.gold < 9999)
            {
				DCCoin.lost("unlockSlot", "gold", slot.resource.gold, playerConfiguration.resource.gold);
				DCCoin.lost("unlockSlot", "cash", slot.resource.cash, playerConfiguration.resource.cash);
            }
            return true;
        }
        return false;
    }


    /// <summary>
    /// 装备一个物品
    /// </summary>
    public void equipItem(WeaponConfiguration.ShopItem item, int index)
    {
        // An index past the last slot, or re-equipping the item already in that slot, returns
        // without saving.
        if (index >= playerConfiguration.itemSlots.Length)
        {
            return;
        }
        String itemId = playerConfiguration.itemSlots[index].itemId;
        if (itemId == item.id)
        {
            return;
        }
        // Removes the item from any slot it is already in, so it appears only in the target slot.
        // An empty id skips this step.
        if (item.id.Length > 0)
        {
            //将物品装备到装备栏之前已处于装备栏上的对应装备清空
            for (int i = 0; i < playerConfiguration.itemSlots.Length; i++)
            {
                if (playerConfiguration.itemSlots[i].itemId == item.id)
                {
                    playerConfiguration.itemSlots[i].itemId = string.Empty;
                }
            }
        }
        playerConfiguration.itemSlots[index].itemId = item.id;//替换物品
        // Clears any other slot still holding the replaced item. For example, slots [A,B,-] with
        // equipItem(B, 0) become [B,-,-]: B leaves slot 1 and A is dropped.
        if (itemId != null && itemId.Length > 0)
        {
            for (int i = 0; i < playerConfiguration.itemSlots.Length; i++)
            {
                if (playerConfiguration.itemSlots[i].itemId == itemId)
                {
                    playerConfiguration.itemSlots[i].itemId = string.Empty;
                }
            }
        }
        save();
    }

    /// <summary>
    /// Does not call save(); the change is persisted by the next save().
    /// </summary>
    public void equipGrenade(WeaponConfiguration.ShopItem item)
    {
        playerConfiguration.grenade.itemId = item.id;
    }

    /// <summary>
    /// First body armour with this id in the weapon configuration, or null.
    /// </summary>
    public WeaponConfiguration.BulletProof bulletProofWithId(String id)
    {
        foreach (WeaponConfiguration.BulletProof bulletProof in weaponConfiguration.bulletProofs)
        {
            if (bulletProof.id == id)
            {
                return bulletProof;
            }
        }
        return null;
    }

    public WeaponConfiguration.Glove gloveWithId(String id)
    {
        foreach (WeaponConfiguration.Glove glove in weaponConfiguration.gloves)
        {
            if (glove.id == id)
            {
                return glove;
            }
        }
        return null;
    }

    /// <summary>
    /// Matches only these seven consumable items, in this order, and returns null for any other id,
    /// including body armour and gloves.
    /// </summary>
    public WeaponConfiguration.ShopItem GetItemWithId(string id)
    {
        if (id == weaponConfiguration.normalGrenade.id)
        {
            return weaponConfiguration.normalGrenade;
        }
        if (id == weaponConfiguration.highGrenade.id)
        {
            return weaponConfiguration.highGrenade;
        }
        if (id == weaponConfiguration.burnGrenade.id)
        {
            return weaponConfiguration.burnGrenade;
        }
        if (id == weaponConfiguration.healthRecover.id)
        {
            return weaponConfiguration.healthRecover;
        }
        if (id == weaponConfiguration.headLargen.id)
        {
            return weaponConfiguration.headLargen;
        }
        if (id == weaponConfiguration.timeFreeze.id)
        {
            return weaponConfiguration.timeFreeze;
        }
        if (id == weaponConfiguration.zombieAttractTarget.id)
        {
            return weaponConfiguration.zombieAttractTarget;
        }
        return null;
    }

    /// <summary>
    /// 通关
    /// </summary>
    public void completeMission(StaticMissionContent.Mission mission)
    {
        // Finds the mission's index with == against every entry, so a mission listed twice is
        // handled once per position.
        for (int i = 0; i < staticMissionContent.missions.Length; i++)
        {
            if (staticMissionContent.missions[i] == mission)
            {
                if (playerConfiguration.missionPrecess == null)
                {
                    playerConfiguration.missionPrecess = new bool[staticMissionContent.missions.Length];
                }
                // The first clear sets the flag; a later clear of the same mission adds to
                // additionCompleteMissionCount instead.
                if (!playerConfiguration.missionPrecess[i])
                {
                    playerConfiguration.missionPrecess[i] = true;
                }
                else
                {
                    playerConfiguration.additionCompleteMissionCount += 1;
                }
                //削除关卡信息
                if (GetInstance().playerConfiguration.missionInfoList == null)
                {
                    GetInstance().playerConfiguration.missionInfoList = new PlayerConfiguration.MissionInfo[0];
                }
                // Removes every saved MissionInfo entry whose index is this mission's position.
                List<PlayerConfiguration.MissionInfo> missionInfoList = new List<PlayerConfiguration.MissionInfo>(GetInstance().playerConfiguration.missionInfoList);
                for (int j = 0; j < GetInstance().playerConfiguration.missionInfoList.Length; j++)
                {
                    PlayerConfiguration.MissionInfo mi = GetInstance().playerConfiguration.missionInfoList[j];
                    if (mi.index == i)
                    {
                        missionInfoList.Remove(mi);
                    }
                }
                GetInstance().playerConfiguration.missionInfoList = missionInfoList.ToArray();
            }
        }
        completeMissionThisSession++;
        GetInstance().dailyTaskController.addTaskRecord(DailyTaskController.Type.COMPLETEMISSION);
        // completeMissionsCount is not changed in this method. The recommendation timer starts
        // when it already reads 2 at this point.
        if (playerConfiguration.completeMissionsCount == 2)
        {
            playerConfiguration.cnWeaponRecommendStartTime = DateTime.Now.ToLocalTime().Ticks.ToString();
        }
        save();
    }
    /// <summary>
    /// True only when newWeapons holds at least one id.
    /// </summary>
    public bool hasNewWeapon()
    {
        if (playerConfiguration.newWeapons == null || playerConfiguration.newWeapons.Length <= 0)
        {
            return false;
        }
        return true;
    }
    public bool isNewWeapon(UserWeapon weapon)
    {
        if (playerConfiguration.newWeapons == null)
        {
            return false;
        }
        for (int i = 0; i < playerConfiguration.newWeapons.Length; i++)
        {
            if (weapon.id == playerConfiguration.newWeapons[i])
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Collects weapons with oldLevel &lt; unlockLevel &lt;= newLevel that are not already marked
    /// new and not owned. For example, going from level 3 to 5 picks weapons unlocking at 4 or 5
    /// but not at 3.
    /// </summary>
    public UserWeapon checkNewWeapon(int oldLevel, int newLevel)
    {
        if (newLevel <= oldLevel)
        {
            //没有升级
            return null;
        }
        List<UserWeapon> weaponList = new List<UserWeapon>();
        foreach (UserWeapon weapon in weapons)
        {
            if (weapon.unlockLevel > oldLevel && weapon.unlockLevel <= newLevel && !isNewWeapon(weapon) && GetInstance().getPackItemNum(weapon.id) <= 0)
            {
                weaponList.Add(weapon);
            }
        }
        if (weaponList.Count > 0)
        {
            int originLength = 0;
            if (playerConfiguration.newWeapons != null)
            {
                originLength = playerConfiguration.newWeapons.Length;
            }
            // Appends the new ids after the existing ones. It saves, then returns the first newly
            // found weapon.
            String[] newWeaponIdList = new String[originLength + weaponList.Count];
            int index = 0;
            if (playerConfiguration.newWeapons != null)
            {
                playerConfiguration.newWeapons.CopyTo(newWeaponIdList, 0);
                index = playerConfiguration.newWeapons.Length;
            }
            foreach (UserWeapon weapon in weaponList)
            {
                newWeaponIdList[index++] = weapon.id;
            }
            playerConfiguration.newWeapons = newWeaponIdList;
            save();
            return weaponList[0];
        }
        return null;
    }

    /// <summary>
    /// Removes one occurrence of the weapon's id, then saves.
    /// </summary>
    public void setNotNewWeapon(UserWeapon weapon)
    {
        if (playerConfiguration.newWeapons != null)
        {
            List<String> newWeaponIdList = new List<string>(playerConfiguration.newWeapons);
            newWeaponIdList.Remove(weapon.id);
            playerConfiguration.newWeapons = newWeaponIdList.ToArray();
            save();
        }
    }

    public void checkSpinnerTime()
    {
        // Ticks / 10^7 / 60 / 60 / 24 gives a whole day number counted from DateTime's start, so
        // any time on the same local day maps to the same value. long.Parse throws if the stored
        // text is not a number.
        long lastUpdateTicks = (long.Parse(playerConfiguration.lastUpdateSpinTime) / 10000000 / 60 / 60 / 24);
        long currentTicks = DateTime.Now.ToLocalTime().Ticks / 10000000 / 60 / 60 / 24;

        // A new calendar day restarts the spinner items and the daily purchase tiers used by
        // addDailyPurchaseRMB.
        if (currentTicks > lastUpdateTicks)
        {//需要刷新
            Debug.Log("today:" + currentTicks);
            playerConfiguration.lastUpdateSpinTime = DateTime.Now.ToLocalTime().Ticks.ToString();
            // Caps the free shuffle count at 99 on each daily refresh.
            if (playerConfiguration.freeShuffleCount > 99)
            {
                playerConfiguration.freeShuffleCount = 99;
            }
            playerConfiguration.spinnerItemList = null;
            playerConfiguration.dailyYuan = 0;
            playerConfiguration.dailyYuanState = 0;
        }
    }
    public void checkSpecialOffTime()
    {
        if (playerConfiguration.completeMissionsCount >= specialOffShowedAfterMissionCount)
        {
            //已满足展示优惠礼包条件
            long lastUpdateTicks = (long.Parse(playerConfiguration.specialOffStartTime) / 10000000 / 60 / 60 / 24);
            long currentTicks = DateTime.Now.ToLocalTime().Ticks / 10000000 / 60 / 60 / 24;

            // A new offer starts on a later day or when no duration is set. It gets a whole-minute
            // duration from Unity's integer Random.Range(60, 120), so 60 to 119, and restarts the
            // offer index.
            if (currentTicks > lastUpdateTicks || playerConfiguration.specialOffDurationMin <= 0)
            {//需要新建优惠礼包兑换信息

                //优惠包持续时间
                playerConfiguration.specialOffDurationMin = UnityEngine.Random.Range(60, 120);
                playerConfiguration.specialOffStartTime = DateTime.Now.ToLocalTime().Ticks.ToString();
                playerConfiguration.specialOffIndex = 0;
                needPopupSpecialOff = true;
            }
        }
    }

    public void checkVungleTime()
    {
        // Resets the daily counter on a new local day. lastVungleTime is not updated here.
        long lastUpdateTicks = (long.Parse(playerConfiguration.lastVungleTime) / 10000000 / 60 / 60 / 24);
        long currentTicks = DateTime.Now.ToLocalTime().Ticks / 10000000 / 60 / 60 / 24;
        if (currentTicks > lastUpdateTicks)
        {
            playerConfiguration.vungleTimes = 0;
        }
    }

    public bool canShowVungle()
    {
        // Compares whole seconds. More than 86400 seconds must have passed since the first launch,
        // vungleTimes must be at most 5, and the player must not be marked isRMBPlayer.
        bool result = playerConfiguration.vungleTimes <= 5 && !playerConfiguration.isRMBPlayer && (DateTime.Now.ToLocalTime().Ticks/10000000 - firstOpenDate/10000000 > 60*60*24);
        Debug.Log("canShowVungle:"+result);
        return result;
    }

    /// <summary>
    /// Returns false for a null weapon or when the player cannot pay buyAmmoResource().
    /// </summary>
    public bool buyAmmo(UserWeapon weapon)
    {
        if (weapon != null)
        {
            Resource resource = weapon.buyAmmoResource();
            Debug.Log("buyAmmo:" + resource.cash + " " + playerConfiguration.resource.cash);
            if (playerConfiguration.resource >= resource)
            {
                playerConfiguration.resource -= resource;
                // The weapon named "electricSaw" gets buyAmmoCount added to the shared oil value
                // instead of addAmmo().
                if (weapon.name != "electricSaw") 
                {
                    weapon.addAmmo();
                }
                else {
                    playerConfiguration.oil += weapon.buyAmmoCount;
                }
                GetInstance().save();
                if (GetInstance().playerConfiguration.resource.gold < 9999)
                {
					DCCoin.lost("buyAmmo", "gold", resource.gold, playerConfiguration.resource.gold);
					DCCoin.lost("buyAmmo", "cash", resource.cash, playerConfiguration.resource.cash);
                }
                return true;
            }
            return false;
        }
        return false;
    }

    public bool isTutorialsOver
    {
        get
        {
            // Every state above 48 counts as finished; the constructor leaves such states as they
            // are.
            return playerConfiguration.tutorialsState > 48;
        }
    }
    /// <summary>
    /// Unlike addGold and addResource, this does not save. addDailyPurchaseRMB saves after calling
    /// it.
    /// </summary>
    public void addCash(int cash)
    {
        playerConfiguration.resource += new Resource(0, cash);
    }
    public void addGold(int gold)
    {
        playerConfiguration.resource += new Resource(gold, 0);
        save();
    }

    public void addResource(Resource r)
    {
        playerConfiguration.resource += r;
        save();
    }


    /// <summary>
    /// Adds 3 of each of seven consumables, one of the first gloves and 40 gold. Each rewardItems
    /// call saves separately.
    /// </summary>
    public void addFirstPurchaseBonus()
    {
        rewardItems(GetInstance().weaponConfiguration.normalGrenade, 3);
        rewardItems(GetInstance().weaponConfiguration.highGrenade, 3);
        rewardItems(GetInstance().weaponConfiguration.burnGrenade, 3);
        rewardItems(GetInstance().weaponConfiguration.healthRecover, 3);
        rewardItems(GetInstance().weaponConfiguration.timeFreeze, 3);
        rewardItems(GetInstance().weaponConfiguration.headLargen, 3);
        rewardItems(GetInstance().weaponConfiguration.zombieAttractTarget, 3);
        rewardItems(GetInstance().weaponConfiguration.gloves[0], 1);
        addGold(40);
    }
    /// <summary>
    /// The bonus is granted only while isRMBPlayer is still false, and the flag is set right after,
    /// so it comes at most once through this method.
    /// </summary>
    public void purchaseResource(Resource r)
    {
        if (!playerConfiguration.isRMBPlayer)
        {
            addFirstPurchaseBonus();
        }
        playerConfiguration.isRMBPlayer = true;
        playerConfiguration.resource += r;
        save();
    }

    /// <summary>
    /// Always false, so OnPaySuccess keeps resourceRate at 1.
    /// </summary>
    public bool isCutOff
    {
        get
        {
            return false;
        }
    }

    public void checkDailyRewardTime()
    {
        long currentTicks = DateTime.Now.ToLocalTime().Ticks;
        long currentTicks2 = DateTime.Now.ToLocalTime().Ticks / 10000000 / 60 / 60 / 24;
        long firstOpenTicks = firstOpenDate / 10000000 / 60 / 60 / 24;
        // The day count starts at 1 on the first-launch day. For example, opened on day D and
        // checked on day D+2 gives 3; if hasReceiveDailyRewardDays is already 3, the result is -1.
        if (currentTicks2 - firstOpenTicks + 1 > playerConfiguration.hasReceiveDailyRewardDays)
        {
            dayOfDailyReward = (int)(currentTicks2 - firstOpenTicks + 1);
        }
        else
        {
            dayOfDailyReward = -1;
        }
    }
    /// <summary>
    /// 初始化时对时间相关的属性进行更新。
    /// </summary>
    public void checkTime()
    {
        // Runs each daily check in turn. dailyTaskController must already exist.
        checkSpinnerTime();
        checkSpecialOffTime();
        checkVungleTime();
        dailyTaskController.checkTime();
        checkDailyRewardTime();
    }
    //在此处更新奖励
    public void OnPaySuccess(string sku)
    {
        ThirdPartUtil.CountlyEvent("IAP_PAY_SUCCESS", "TYPE", sku);
        // Searches the regular payments and then the special-offer payments. The last match wins,
        // and a special-offer match also records the purchase time.
        WeaponConfiguration.Payment payment = null;
        foreach (WeaponConfiguration.Payment p in GetInstance().weaponConfiguration.payments)
        {
            if (sku == p.sku)
            {
                payment = p;
            }
        }
        foreach (WeaponConfiguration.Payment p in GetInstance().weaponConfiguration.specialOffPayments)
        {
            if (sku == p.sku)
            {
                payment = p;
                GetInstance().playerConfiguration.lastSpecialOffBuyTime = DateTime.Now.ToLocalTime().Ticks.ToString();
            }
        }
        if (payment != null)
        {
            // The first-payment event has to be sent before purchaseResource below sets
            // isRMBPlayer.
            if (!GetInstance().playerConfiguration.isRMBPlayer)
            {
                ThirdPartUtil.CountlyEvent("IAP_FIRST_PAY", "LEVEL", GetInstance().playerConfiguration.completeMissionsCount.ToString());
            }
            double resourceRate = 1;
            if (isCutOff)
            {
                resourceRate = 1 + payment.cutOffRate;
            }
            Resource resource = payment.resource * resourceRate;
            GetInstance().purchaseResource(resource);
            GetInstance().save();
            string tmpstr = payment.dollar.ToString();
            // Puts a decimal point before the last two digits: 600 becomes "6.00".
            tmpstr = tmpstr.Insert(tmpstr.Length - 2, ".");
            ThirdPartUtil.AdxEvent(tmpstr);
            ThirdPartUtil.CountlyEvent("IAP", (double)payment.dollar/100);
            addDailyPurchaseRMB((int)(payment.dollar/100));
            DCVirtualCurrency.paymentSuccess(string.Empty, payment.dollar / 100f, "RMB", string.Empty);
        }
        else if (sku == "ft_zas_bigpack_1")
        {
            if (!playerConfiguration.isRMBPlayer)
            {
                if (!GetInstance().playerConfiguration.isRMBPlayer)
                {
                    ThirdPartUtil.CountlyEvent("IAP_FIRST_PAY", "LEVEL", GetInstance().playerConfiguration.completeMissionsCount.ToString());
                }
                addFirstPurchaseBonus();
            }
            // Fixed bundle grants. The third body armour is given only if it is not owned;
            // otherwise 750 gold is added instead. It is then worn if the slot is empty.
            rewardItems(GetInstance().weaponConfiguration.normalGrenade, 50);
            rewardItems(GetInstance().weaponConfiguration.highGrenade, 20);
            rewardItems(GetInstance().weaponConfiguration.burnGrenade, 20);
            rewardItems(GetInstance().weaponConfiguration.healthRecover, 30);
            //防弹衣判断 若已有则给金钱
            if (getPackItemNum(weaponConfiguration.bulletProofs[2].id) <= 0)
            {
                rewardItems(GetInstance().weaponConfiguration.bulletProofs[2], 1);
            }
            else
            {
                GetInstance().purchaseResource(new Resource(750, 0));
            }
            tryEquipCharacter(weaponConfiguration.bulletProofs[2]);
            playerConfiguration.isRMBPlayer = true;
            addDailyPurchaseRMB(20);
            save();
            DCVirtualCurrency.paymentSuccess(string.Empty, 20, "RMB", string.Empty);
        }
        else if (sku == "ft_zas_p90")
        {
            if (!playerConfiguration.isRMBPlayer)
            {
                if (!GetInstance().playerConfiguration.isRMBPlayer)
                {
                    ThirdPartUtil.CountlyEvent("IAP_FIRST_PAY", "LEVEL", GetInstance().playerConfiguration.completeMissionsCount.ToString());
                }
                addFirstPurchaseBonus();
            }
            playerConfiguration.isRMBPlayer = true;
            // Grants the weapon named "P90" and makes it the main weapon through the swapping
            // setter, which saves.
            weaponWithName("P90").reward();
            GetInstance().mainWeapon = weaponWithName("P90");
            addDailyPurchaseRMB(GameSetting.specialOffShowedAfterMissionCount);
            save();
            DCVirtualCurrency.paymentSuccess(string.Empty, 10, "RMB", string.Empty);
        }
        else if (sku == "ft_zas_onemaopack")
        {
            // Unlike the other bundles, this one neither sends the first-payment event, grants the
            // first-purchase bonus nor sets isRMBPlayer here.
            rewardItems(GetInstance().weaponConfiguration.healthRecover, 5);
            rewardItems(GetInstance().weaponConfiguration.normalGrenade, GameSetting.specialOffShowedAfterMissionCount);
            playerConfiguration.hasBuyOneMaoPack = true;
            save();
            DCVirtualCurrency.paymentSuccess(string.Empty, 0.1f, "RMB", string.Empty);
        }
        else if (sku == "ft_zas_mr")
        {
            // Goes through purchaseResource, so a first purchase also receives the first-purchase
            // bonus.
            GetInstance().purchaseResource(new Resource(0, 400000));
            addDailyPurchaseRMB(20);
            DCVirtualCurrency.paymentSuccess(string.Empty, 20, "RMB", string.Empty);
            save();
        }
        else if (sku == "ft_zas_akpkg")
        {
            if (!playerConfiguration.isRMBPlayer)
            {
                if (!GetInstance().playerConfiguration.isRMBPlayer)
                {
                    ThirdPartUtil.CountlyEvent("IAP_FIRST_PAY", "LEVEL", GetInstance().playerConfiguration.completeMissionsCount.ToString());
                }
                addFirstPurchaseBonus();
            }
            playerConfiguration.isRMBPlayer = true;
            // Grants the weapon named "AK47_2" as the main weapon, plus 10 fire grenades and one
            // golden clip.
            weaponWithName("AK47_2").reward();
            GetInstance().mainWeapon = weaponWithName("AK47_2");
            rewardItems(GetInstance().weaponConfiguration.burnGrenade, GameSetting.specialOffShowedAfterMissionCount);
            rewardItems(GetInstance().weaponConfiguration.goldenClip, 1);
            playerConfiguration.hasBuyAk = true;
            addDailyPurchaseRMB(19);
            save();
            DCVirtualCurrency.paymentSuccess(string.Empty, 19, "RMB", string.Empty);
        }
        else
        {
            Debug.Log("Has no payment found");
        }

        // Sent for every sku, including ones that matched nothing.
        ThirdPartUtil.CountlyEvent("IAP_PAY_SUCCESS", "LEVEL", GetInstance().playerConfiguration.completeMissionsCount.ToString());
    }
    public void updateIMSI(string code)
    {
        IMSI = code;
    }
    /// <summary>
    /// Only starts the platform purchase for the sku and logs the click with the current
    /// bankSource; nothing is granted here.
    /// </summary>
    public void purchasePayment(WeaponConfiguration.Payment payment)
    {
        ThirdPartUtil.PurchasePay(payment.sku);
        ThirdPartUtil.CountlyEvent("IAP_CLICK_" + bankSource.ToString(), payment.dollar/100);
    }


    /// <summary>
    /// 根据资源缺少检查购买物品，启动计费
    /// </summary>
    public WeaponConfiguration.Payment checkPurchasePayment(Resource r)
    {
        // Picks the first payment, in array order, whose resource covers r. Indices 0 and 1 are
        // raised to 2, and 5 and 6 to 7. For example, if payment 1 is the first that covers r,
        // payment 2 is returned.
        int index = -1;
        for (int i = 0; i < weaponConfiguration.payments.Length; i++)
        {
            WeaponConfiguration.Payment p = weaponConfiguration.payments[i];
            if (p.resource >= r && index == -1)
            {
                index = i;
                if (i < 2)
                {
                    index = 2;
                }
                if (i >= 5 && i < 7)
                {
                    index = 7;
                }
                break;
            }
            Debug.Log("p:" + p.resource.cash + "|" + p.resource.gold + " r:" + r.cash + "|" + r.gold);
        }
        // With no covering payment, index 9 is used when cash is missing and 4 otherwise. The
        // payments array must hold at least 10 entries for this.
        if (index == -1)
        {
            if (r.cash > 0)
            {
                //马伦
                index = 9;
            }
            else
            {
                //30万
                index = 4;
            }
        }
        // With IMSI "EGAME", index 4 becomes 3 and 9 becomes 8; other indices are unchanged.
        if (IMSI == "EGAME")
        {
            if (index == 4)
            {
                index = 3;
            }
            if (index == 9)
            {//马伦
                index = 8;
            }
        }
        Debug.Log("purchasePayment index:" + index);
        WeaponConfiguration.Payment payment = weaponConfiguration.payments[index];
        return payment;
    }

    /// <summary>
    /// Adds to today's total and grants each cash tier once per day, in order. The checks run in
    /// sequence, so one call can pass several tiers. Starting from 0, adding 30 moves the state
    /// from 0 to 3 and grants 5000 + 50000 + 200000 cash.
    /// </summary>
    public void addDailyPurchaseRMB(int y)
    {
        playerConfiguration.dailyYuan += y;
        if (playerConfiguration.dailyYuan > 0 && playerConfiguration.dailyYuanState == 0)
        {
            addCash(5000);
            playerConfiguration.dailyYuanState = 1;
        }
        if (playerConfiguration.dailyYuan >= 15 && playerConfiguration.dailyYuanState == 1)
        {
            addCash(50000);
            playerConfiguration.dailyYuanState = 2;
        }
        if (playerConfiguration.dailyYuan >= 30 && playerConfiguration.dailyYuanState == 2)
        {
            addCash(200000);
            playerConfiguration.dailyYuanState = 3;
        }
        save();
    }

    /// <summary>
    /// Its name is appended to the "IAP_CLICK_" event in purchasePayment, for example
    /// "IAP_CLICK_MAP".
    /// </summary>
    public enum BANK_SOURCE
    {
        TOPBAR,
        MAP,
        BOTTOMPANEL,
        LUCKOFMONEY
    }
}
