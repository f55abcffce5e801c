/*
 * Persists the game's state in two stores: placed decorations go to a SQLite table in the writable
 * folder, and everything else goes to PlayerPrefs keys built from a fixed prefix plus an id. The
 * nested data classes are created lazily by the outer properties and kept for the life of the
 * DataCenter. Only Decorate touches the database, and it reuses the single SqliteCommand that
 * OpenDb creates, so OpenDb must succeed before Decorate is first read. Many readers fall back to
 * template tables for defaults, limits and capacities, and coin and goods changes raise events
 * that listeners can animate.
 */
using System.Collections.Generic;
using Mono.Data.Sqlite;
using UnityEngine;

public class DataCenter
{
    public enum LandStatus
    {
        None,
        Dirty,
        Plant,
    }

    public enum PlantStatus
    {
        Seed,
        Small,
        Middle,
        Mature,
    }

    /// <summary>
    /// Both stay null until OpenDb succeeds and return to null after CloseDb. One command is shared
    /// by every query, so each call overwrites its text and parameters.
    /// </summary>
    private SqliteConnection m_connection = null;
    private SqliteCommand m_command = null;

    public void OpenDb()
    {
        // A second call while the connection is open does nothing, so OpenDb can be called
        // repeatedly.
        if (m_connection != null)
        {
            return;
        }

        // The database is the file db.sqdb in the folder that WJUtils.GetWritableFolderPath
        // returns, given in the file URI form of the connection string.
        string connectionString = "URI=file:" + WJUtils.GetWritableFolderPath(string.Empty) + "db.sqdb";
        Debug.Log(connectionString);
        m_connection = new SqliteConnection(connectionString);

        try
        {
            m_connection.Open();
        }
        catch (System.Exception e)
        {
            Debug.Log("Open db error:" + e.Message);
            m_connection = null;
            return;
        }

        m_command = new SqliteCommand();
        m_command.Connection = m_connection;
    }

    /// <summary>
    /// Drops the shared command, the DecorateData built on it and the connection, so after
    /// reopening Decorate is built again on the new command.
    /// </summary>
    public void CloseDb()
    {
        if (m_command != null)
        {
            m_command = null;
        }
        m_decorateData = null;

        if (m_connection != null)
        {
            m_connection.Close();
            m_connection = null;
        }
    }
    private static bool CheckTableExists(SqliteCommand command, string tableName)
    {
        command.CommandText = "select count(type) from sqlite_master where type='table' and name = @name";
        command.Parameters.Clear();
        command.Parameters.AddWithValue("@name", tableName);
        object obj = command.ExecuteScalar();
        command.Parameters.Clear();
        return obj != null && (long)obj > 0;
    }
    /// <summary>
    /// Wraps the t_decorate table. The constructor creates the table the first time, so rows
    /// persist across sessions, and every method runs on the outer shared command.
    /// </summary>
    public class DecorateData
    {
        private SqliteCommand m_command;

        public DecorateData(SqliteCommand command)
        {
            this.m_command = command;

            if (!CheckTableExists(m_command, "t_decorate"))
            {
                m_command.CommandText = "create table t_decorate (id integer primary key autoincrement, prefab text, position text, rotation text)";
                m_command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Vectors are stored as text through Vector3.ToString("F6"), e.g. "(1.500000, 0.000000,
        /// -2.000000)", which GetAllDecorate parses back with WJUtils.ParseVector3String. Returns
        /// -1 when no row was inserted; otherwise it returns the largest id in the table, which for
        /// an autoincrement key is the row just added.
        /// </summary>
        public int InsertDecorate(string prefab, Vector3 position, Vector3 rotation)
        {
            m_command.CommandText = "insert into t_decorate (prefab, position, rotation) values (@prefab, @position, @rotation)";
            m_command.Parameters.Clear();
            m_command.Parameters.AddWithValue("@prefab", prefab);
            m_command.Parameters.AddWithValue("@position", position.ToString("F6"));
            m_command.Parameters.AddWithValue("@rotation", rotation.ToString("F6"));

            int affected = m_command.ExecuteNonQuery();
            m_command.Parameters.Clear();

            if (affected == 0)
            {
                return -1;
            }

            m_command.CommandText = "select max(id) from t_decorate";
            return (int)(long)m_command.ExecuteScalar();
        }

        /// <summary>
        /// Returns the number of rows removed, 0 for an unknown id. Because id is an int, the
        /// concatenated SQL always holds a plain number.
        /// </summary>
        public int DeleteDecorate(int id)
        {
            m_command.CommandText = "delete from t_decorate where id=" + id;
            return m_command.ExecuteNonQuery();
        }

        /// <summary>
        /// Only position and rotation change; the prefab stays fixed. Returns 0 when no row has
        /// this id.
        /// </summary>
        public int UpdateDecorate(int id, Vector3 position, Vector3 rotation)
        {
            m_command.CommandText = "update t_decorate set position=@position, rotation=@rotation where id=" + id;
            m_command.Parameters.Clear();
            m_command.Parameters.AddWithValue("@position", position.ToString("F6"));
            m_command.Parameters.AddWithValue("@rotation", rotation.ToString("F6"));
            int affected = m_command.ExecuteNonQuery();
            m_command.Parameters.Clear();
            return affected;
        }

        /// <summary>
        /// Rows come in whatever order SQLite returns them, because the query has no order by; an
        /// empty table gives an empty list. The reader is closed before returning so the shared
        /// command and connection can run the next statement.
        /// </summary>
        public List<DecorateInfo> GetAllDecorate()
        {
            List<DecorateInfo> list = new List<DecorateInfo>();
            m_command.CommandText = "select id, prefab, position, rotation from t_decorate";
            SqliteDataReader reader = m_command.ExecuteReader();

            while (reader.Read())
            {
                DecorateInfo info = new DecorateInfo();
                info.id = reader.GetInt32(0);
                info.prefab = reader.GetString(1);
                info.position = WJUtils.ParseVector3String(reader.GetString(2));
                info.rotation = WJUtils.ParseVector3String(reader.GetString(3));
                list.Add(info);
            }

            reader.Close();
            return list;
        }

        /// <summary>
        /// Ownership lives in PlayerPrefs rather than in the table, so deleting placed decorations
        /// does not affect it.
        /// </summary>
        public bool IsOwnedDecorate(string decorateName)
        {
            return PlayerPrefs.GetInt("OwnedDecorate_" + decorateName, 0) == 1;
        }

        public void SetOwnedDecorate(string decorateName)
        {
            PlayerPrefs.SetInt("OwnedDecorate_" + decorateName, 1);
            PlayerPrefs.Save();
        }

        public int BuyTotal
        {
            get { return PlayerPrefs.GetInt("BuyDecorateTotal", 0); }
            set
            {
                PlayerPrefs.SetInt("BuyDecorateTotal", value);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// A t_decorate row with its vectors already parsed.
    /// </summary>
    public class DecorateInfo
    {
        public int id;
        public string prefab;
        public Vector3 position;
        public Vector3 rotation;
    }

    /// <summary>
    /// Built from m_command on first read and cleared by CloseDb. If it is read before a successful
    /// OpenDb, the command is null and the constructor's table check throws.
    /// </summary>
    private DecorateData m_decorateData;
    public DecorateData Decorate
    {
        get
        {
            if (m_decorateData == null)
            {
                m_decorateData = new DecorateData(this.m_command);
            }

            return m_decorateData;
        }
    }

    /// <summary>
    /// Keys are the GameObject's name plus a suffix, so objects with the same name overwrite each
    /// other. Position is saved in world space but rotation as local euler angles, and
    /// ReadTransform restores them the same way.
    /// </summary>
    public void SaveTransform(GameObject go)
    {
        string key = go.name;
        Transform t = go.transform;
        PlayerPrefs.SetString(key + "_position", t.position.ToString("F6"));
        PlayerPrefs.SetString(key + "_rotation", t.localRotation.eulerAngles.ToString("F6"));
        PlayerPrefs.Save();
    }

    public void ReadTransform(GameObject go)
    {
        string key = go.name;
        Transform t = go.transform;
        // A missing key leaves that part of the transform unchanged, so an object that was never
        // saved keeps its scene placement.
        string vString = PlayerPrefs.GetString(key + "_position");
        if (!string.IsNullOrEmpty(vString))
        {
            t.position = WJUtils.ParseVector3String(vString);
        }

        vString = PlayerPrefs.GetString(key + "_rotation");
        if (!string.IsNullOrEmpty(vString))
        {
            t.localRotation = Quaternion.Euler(WJUtils.ParseVector3String(vString));
        }
    }

    /// <summary>
    /// Returns false and leaves pos untouched when nothing is saved. Rotation is never read here.
    /// </summary>
    public bool ReadTransformPosition(GameObject go, ref Vector3 pos)
    {
        string vString = PlayerPrefs.GetString(go.name + "_position");
        if (!string.IsNullOrEmpty(vString))
        {
            pos = WJUtils.ParseVector3String(vString);
            return true;
        }

        return false;
    }
    /// <summary>
    /// The balance is kept in the "Coins" key. Changes made through AddCoins and UseCoins pass
    /// through SetTotalCoins, so OnChanged receives both the old and the new total.
    /// </summary>
    public class CoinsData
    {
        public delegate void OnCoinsChangedDelegate(int oldTotalCoins, int newTotalCoins, Vector3 coinsPosition3d, bool coinsFlyAnimation, bool coinsDropAnimation = true);
        public event OnCoinsChangedDelegate OnChanged;

        public int GetTotalCoins()
        {
            return PlayerPrefs.GetInt("Coins", 0);
        }

        public void SetTotalCoins(int newTotalCoins, Vector3 coinsPosition3d, bool coinsFlyAnimation, bool coinsDropAnimation = true)
        {
            int oldTotalCoins = this.GetTotalCoins();
            // The new total is written before OnChanged fires, so a handler that calls
            // GetTotalCoins sees the new value. No bounds are applied.
            PlayerPrefs.SetInt("Coins", newTotalCoins);

            if (OnChanged != null)
            {
                OnChanged(oldTotalCoins, newTotalCoins, coinsPosition3d, coinsFlyAnimation, coinsDropAnimation);
            }
        }

        /// <summary>
        /// A negative amount lowers the balance with no floor and skips the EarnCoins achievement;
        /// only positive amounts are reported.
        /// </summary>
        public void AddCoins(int coins, Vector3 coinsPosition3d, bool coinsFlyAnimation = true, bool coinsDropAnimation = true, bool achievement = true)
        {
            this.SetTotalCoins(this.GetTotalCoins() + coins, coinsPosition3d, coinsFlyAnimation, coinsDropAnimation);

            if (achievement && coins > 0)
            {
                Common.TakeGameAchievement("EarnCoins", coins);
            }
        }

        /// <summary>
        /// Only amounts above the balance are rejected. With 30 coins, UseCoins(30) leaves 0 and
        /// returns true, while UseCoins(31) returns false and changes nothing. Spending passes a
        /// zero position and turns both animations off.
        /// </summary>
        public bool UseCoins(int coins)
        {
            int old = this.GetTotalCoins();
            if (coins > old)
            {
                return false;
            }

            this.SetTotalCoins(old - coins, Vector3.zero, false, false);

            Common.TakeGameAchievement("SpentCoins", coins);
            return true;
        }

        /// <summary>
        /// Uses the same test as UseCoins but spends nothing.
        /// </summary>
        public bool CanUseCoins(int coins)
        {
            int old = this.GetTotalCoins();
            return coins <= old;
        }
    }

    private CoinsData m_coins;

    public CoinsData Coins
    {
        get
        {
            if (m_coins == null)
            {
                m_coins = new CoinsData();
            }

            return m_coins;
        }
    }

    private static Dictionary<string, float> s_gameTimeDict = new Dictionary<string, float>(); // unity 程序启动多少秒内最后玩的时间; 跨场景共享

    /// <summary>
    /// The value is kept only in memory, not in PlayerPrefs. A game that was never played reports
    /// -1000, far enough in the past that IsGameCDTimeout treats it as ready.
    /// </summary>
    public float GetGameLastPlayTime(string gameName)
    {
        float time;
        if (s_gameTimeDict.TryGetValue(gameName, out time) == false)
        {
            return -1000f;
        }

        return time;
    }

    public void SetGameLastPlayTime(string gameName)
    {
        s_gameTimeDict[gameName] = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// t must be on the Time.realtimeSinceStartup scale, because IsGameCDTimeout subtracts it from
    /// that clock.
    /// </summary>
    public void SetGameLastPlayTime(string gameName, float t)
    {
        s_gameTimeDict[gameName] = t;
    }

    /// <summary>
    /// Elapsed seconds are truncated to an int and must be strictly greater than CDTime. Played at
    /// 100.0 with a CDTime of 30: at 130.9 the elapsed value is 30, so the result is false; at
    /// 131.0 it is 31, so the result is true. A game never played gives 1005 at 5 s.
    /// </summary>
    public bool IsGameCDTimeout(string gameName)
    {
        return ((int)(Time.realtimeSinceStartup - this.GetGameLastPlayTime(gameName))) > GameCDTimeTemplate.Tem(gameName).CDTime;
    }

    /// <summary>
    /// Every property uses keys suffixed with LandNo, so one object serves any land once LandNo is
    /// set.
    /// </summary>
    public class LandPlantData
    {
        public int LandNo;

        public LandStatus LandStatus
        {
            // When nothing is stored, land 2 starts Dirty and every other land starts None.
            get { return (LandStatus)PlayerPrefs.GetInt("LandStatus" + LandNo, LandNo == 2 ? (int)LandStatus.Dirty : (int)LandStatus.None); }
            set
            {
                LandStatus oldStatus = this.LandStatus;
                // The previous status is recorded only on a real change, so assigning the same
                // value again keeps PreLandStatus pointing at the status before the last change.
                if (oldStatus != value)
                {
                    PlayerPrefs.SetInt("LandStatusPrev" + LandNo, (int)oldStatus);
                    PlayerPrefs.SetInt("LandStatus" + LandNo, (int)value);
                    PlayerPrefs.Save();
                }
            }
        }

        public LandStatus PreLandStatus
        {
            get { return (LandStatus)PlayerPrefs.GetInt("LandStatusPrev" + LandNo, (int)LandStatus.None); }
        }

        /// <summary>
        /// Stored with DateTime.ToString() in the current culture's general format, which drops
        /// fractions of a second; reads MinValue when unset.
        /// </summary>
        public System.DateTime LandDirtyCleanTime
        {
            get
            {
                string vString = PlayerPrefs.GetString("LandDirtyCleanTime" + LandNo, string.Empty);
                if (string.IsNullOrEmpty(vString))
                {
                    return System.DateTime.MinValue;
                }
                return System.DateTime.Parse(vString);
            }
            set
            {
                PlayerPrefs.SetString("LandDirtyCleanTime" + LandNo, value.ToString());
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Returns true only when the random roll is below 50 and more minutes than the
        /// LandDirtyTime property have passed since the last clean. With LandDirtyTime 60 and a
        /// clean 45 minutes ago, the result is false whatever the roll. Land never cleaned reads
        /// MinValue, so the elapsed time is huge and only the roll decides.
        /// </summary>
        public bool ChangeToLandDirty()
        {
            if (WJUtils.RandomInt(100) >= 50)
            {
                return false;
            }
            return (System.DateTime.Now - this.LandDirtyCleanTime).TotalMinutes > int.Parse(PropertiesTemplate.Tem("LandDirtyTime").Value);   // 50%几率
        }

        public PlantStatus PlantStatus
        {
            // A land with nothing stored starts at Seed.
            get { return (PlantStatus)PlayerPrefs.GetInt("PlantStatus" + LandNo, (int)PlantStatus.Seed); }
            set
            {
                PlayerPrefs.SetInt("PlantStatus" + LandNo, (int)value);
                PlayerPrefs.Save();
            }
        }

        public System.DateTime PlantStartTime
        {
            get
            {
                string vString = PlayerPrefs.GetString("PlantStartTime" + LandNo, string.Empty);
                if (string.IsNullOrEmpty(vString))
                {
                    // With nothing stored, each read returns the current time without saving it,
                    // so any elapsed time measured from it stays near zero until a value is set.
                    return System.DateTime.Now;
                }
                return System.DateTime.Parse(vString);
            }
            set
            {
                PlayerPrefs.SetString("PlantStartTime" + LandNo, value.ToString());
                PlayerPrefs.Save();
            }
        }

        public string PlantName
        {
            get { return PlayerPrefs.GetString("PlantName" + LandNo, string.Empty); }
            set
            {
                PlayerPrefs.SetString("PlantName" + LandNo, value);
                PlayerPrefs.Save();
            }
        }
    }

    private LandPlantData m_plantData;

    /// <summary>
    /// Returns the same object on every call and only overwrites LandNo. A reference kept from
    /// LandPlant(1) therefore switches to land 2 after LandPlant(2), so read what you need before
    /// asking for another land.
    /// </summary>
    public LandPlantData LandPlant(int landNo)
    {
        if (m_plantData == null)
        {
            m_plantData = new LandPlantData();
        }

        m_plantData.LandNo = landNo;
        return m_plantData;
    }

    
    /// <summary>
    /// Goods counts are per id, while capacities and upgrade costs come from templates keyed by the
    /// current Level, so raising Level changes the capacities.
    /// </summary>
    public class RepertoryData
    {
        public delegate void OnRepertoryAddGoodsDelegate(string goodsId, int oldTotal, int newTotal, Vector3 goodsPosition3d, float delay);
        public event OnRepertoryAddGoodsDelegate OnAddGoods;

        public int Level
        {
            get { return PlayerPrefs.GetInt("RepertoryLevel", 1); }
            set
            {
                PlayerPrefs.SetInt("RepertoryLevel", value);
                PlayerPrefs.Save();
            }
        }

        public int LevelCount
        {
            // Equals the number of entries in RepertoryTemplate.
            get { return RepertoryTemplate.Dic().Count; }
        }

        public int GetUpgradeNeedCoins()
        {
            return RepertoryTemplate.Tem(this.Level).UpgradeCoins;
        }

        public List<string> GetGoodsIdList()
        {
            List<string> list = new List<string>();
            // The goods ids are the keys of RepertoryGoodsSpriteTemplate, in that dictionary's
            // enumeration order.
            var keys = RepertoryGoodsSpriteTemplate.Dic().Keys;
            foreach (string key in keys)
            {
                list.Add(key);
            }
            return list;
        }

        public int GetGoodsCapacity(string goodsId)
        {
            return RepertoryGoodsTemplate.Tem(this.Level, goodsId).Capacity;
        }

        public int GetGoodsCount(string goodsId)
        {
            // -1 marks an unset count: goods never stored report the template's DefaultCount, and
            // a stored -1 also reads as that default.
            int count = PlayerPrefs.GetInt("Repertory_" + goodsId, -1);
            if (count == -1)
            {
                count = RepertoryGoodsSpriteTemplate.Tem(goodsId).DefaultCount;
            }

            return count;
        }

        public void SetGoodsCount(string goodsId, int count)
        {
            PlayerPrefs.SetInt("Repertory_" + goodsId, count);
            PlayerPrefs.Save();
        }

        /// <summary>
        /// Non-positive amounts are ignored, and the result is capped at capacity. With capacity
        /// 10, holding 8 and adding 5 stores 10. Holding 10 saves nothing, but OnAddGoods still
        /// fires with old and new both at 10. A count already above capacity is cut down to
        /// capacity.
        /// </summary>
        public void AddGoods(string goodsId, int value, Vector3 goodsPosition3d, float delay = 0)
        {
            if (value <= 0)
            {
                return;
            }

            int old = this.GetGoodsCount(goodsId);
            int newGoodsCount = old + value;
            int goodsCapacity = this.GetGoodsCapacity(goodsId);
            if (newGoodsCount > goodsCapacity)
            {
                newGoodsCount = goodsCapacity;
            }

            if (newGoodsCount != old)
            {
                this.SetGoodsCount(goodsId, newGoodsCount);
            }

            if (OnAddGoods != null)
            {
                OnAddGoods(goodsId, old, newGoodsCount, goodsPosition3d, delay);
            }
        }

        /// <summary>
        /// Returns false for a non-positive amount or more than is held. The count can reach
        /// exactly 0, and no event is raised.
        /// </summary>
        public bool UseGoods(string goodsId, int value)
        {
            if (value <= 0)
            {
                return false;
            }

            int old = this.GetGoodsCount(goodsId);
            if (value > old)
            {
                return false;
            }

            this.SetGoodsCount(goodsId, old - value);
            return true;
        }
    }


    private RepertoryData m_repertory;

    public RepertoryData Repertory
    {
        get
        {
            if (m_repertory == null)
            {
                m_repertory = new RepertoryData();
            }

            return m_repertory;
        }
    }

    /// <summary>
    /// Progress is stored under "Achievement_" plus the id and is bounded by the template's
    /// NeedCount.
    /// </summary>
    public class AchievementData
    {
        public void AddAchievementValue(string achievementId, int value = 1)
        {
            this.SetAchievementValue(achievementId, this.GetAchievementValue(achievementId) + value);
        }


        public void SetAchievementValue(string achievementId, int value)
        {
            int needCount = AchievementTemplate.Tem(achievementId).NeedCount;
            // With NeedCount 20 and a stored 18, adding 5 clamps to 20 and submits 100 percent. A
            // further add clamps to 20 again, matches the stored value, and returns before
            // anything is saved or submitted.
            value = Mathf.Clamp(value, 0, needCount);

            if (value == this.GetAchievementValue(achievementId))
            {
                return;
            }

            PlayerPrefs.SetInt("Achievement_" + achievementId, value);
            PlayerPrefs.Save();
            WJUtils.GameCenterSubmitAchievement(this.GetAchievementPercentage100(achievementId), AchievementTemplate.Tem(achievementId).GameCenterID);
        }

        public int GetAchievementValue(string achievementId)
        {
            return PlayerPrefs.GetInt("Achievement_" + achievementId, 0);
        }

        public float GetAchievementPercentage(string achievementId)
        {
            int needCount = AchievementTemplate.Tem(achievementId).NeedCount;
            int value = this.GetAchievementValue(achievementId);

            // A value of 5 of 20 gives 0.25, which GetAchievementPercentage100 turns into 25.
            return Mathf.Clamp01(value / (float)needCount);
        }

        public float GetAchievementPercentage100(string achievementId)
        {
            return Mathf.Clamp(GetAchievementPercentage(achievementId) * 100f, 0f, 100f);
        }

        /// <summary>
        /// This flag is separate from progress and stays set until SetPopupCompletedDialog(false)
        /// is called.
        /// </summary>
        public bool IsPopupCompletedDialog(string achievementId)
        {
            return PlayerPrefs.GetInt("AchievementPopup_" + achievementId, 0) == 1;
        }

        public void SetPopupCompletedDialog(string achievementId, bool value)
        {
            PlayerPrefs.SetInt("AchievementPopup_" + achievementId, value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    private AchievementData m_achievement;

    public AchievementData Achievement
    {
        get
        {
            if (m_achievement == null)
            {
                m_achievement = new AchievementData();
            }

            return m_achievement;
        }
    }
    
    /// <summary>
    /// 累计的总得分
    /// </summary>
    public void AddTotalScore(int score)
    {
        // The leaderboard receives the running total, not this single score. The leaderboard id
        // comes from the GameCenterTotalScoreLeaderboardID property.
        int old = this.GetTotalScore();
        int newScore = old + score;

        PlayerPrefs.SetInt("TotalScore", newScore);
        PlayerPrefs.Save();

		WJUtils.GameCenterSubmitScore(newScore, PropertiesTemplate.Tem("GameCenterTotalScoreLeaderboardID").Value);
    }

    public int GetTotalScore()
    {
        return PlayerPrefs.GetInt("TotalScore", 0);
    }

    public enum TaskStatus
    {
        None,
        Running,
        Award,
    }

    /// <summary>
    /// Holds one current task. Its items are stored as indexed keys with their count in
    /// "TaskItems", and progress counters are stored under "Task" plus the template key.
    /// </summary>
    public class TaskData
    {
        public TaskStatus CurrentTaskStatus
        {
            get { return (TaskStatus)PlayerPrefs.GetInt("TaskStatus", (int)TaskStatus.None); }
            set
            {
                PlayerPrefs.SetInt("TaskStatus", (int)value);
                PlayerPrefs.Save();
            }
        }


        public List<TaskInfo> GetCurrentTaskItems()
        {
            // Only the first TaskItems entries are read. A missing need count reads as 999 and a
            // missing id as an empty string.
            int count = PlayerPrefs.GetInt("TaskItems", 0);
            List<TaskInfo> ret = new List<TaskInfo>(count);
            for (int i = 0; i < count; ++i)
            {
                TaskInfo info = new TaskInfo();
                info.TaskItemId = PlayerPrefs.GetString("TaskItemId" + i);
                info.NeedCount = PlayerPrefs.GetInt("TaskItemNeed" + i, 999);
                ret.Add(info);
            }
            return ret;
        }

        public int GetCurrentTaskAwardCoins()
        {
            return PlayerPrefs.GetInt("TaskAwardCoins", 0);
        }



        /// <summary>
        /// Marks the task as Running and re-arms the auto popup. The free-all counter rises by one
        /// for each consecutive free task and drops to 0 otherwise. Entries left over from a longer
        /// earlier list stay stored but are ignored, because TaskItems limits reading.
        /// </summary>
        public void SetNewTaskItems(List<TaskInfo> list, int awardCoins, bool isFreeAllTask)
        {
            this.CurrentTaskStatus = TaskStatus.Running;
            this.NeedAutoPopupDialog = true;

            PlayerPrefs.SetInt("TaskItems", list.Count);
            PlayerPrefs.SetInt("TaskAwardCoins", awardCoins);
            if (isFreeAllTask)
            {
                PlayerPrefs.SetInt("TaskFreeAllCount", this.FreeAllTaskCount + 1);
            }
            else
            {
                PlayerPrefs.SetInt("TaskFreeAllCount", 0);
            }

            for (int i = 0; i < list.Count; ++i)
            {
                var item = list[i];
                PlayerPrefs.SetString("TaskItemId" + i, item.TaskItemId);
                PlayerPrefs.SetInt("TaskItemNeed" + i, item.NeedCount);
            }

            var taskItemList = TaskTemplate.Dic();
            foreach (var kvp in taskItemList)
            {
                // Only counters for template tasks without a RepertoryGoodsID are reset to 0; the
                // others keep their values.
                if (string.IsNullOrEmpty(kvp.Value.RepertoryGoodsID))
                {
                    PlayerPrefs.SetInt("Task" + kvp.Key, 0);
                }
            }

            PlayerPrefs.Save();

        }

        public int GetTaskItemValue(string taskItemKey)
        {
            return PlayerPrefs.GetInt("Task" + taskItemKey, 0);
        }

        public void AddTaskItemValue(string taskItemKey, int value = 1)
        {
            PlayerPrefs.SetInt("Task" + taskItemKey, this.GetTaskItemValue(taskItemKey) + value);
            PlayerPrefs.Save();
        }

        public int FreeAllTaskCount
        {
            get { return PlayerPrefs.GetInt("TaskFreeAllCount", 0); }
        }

        #region task auto popup

        public bool NeedAutoPopupDialog
        {
            // Reads true when the key was never set.
            get { return PlayerPrefs.GetInt("TaskAutoPopupDialog", 1) == 1; }
            set
            {
                PlayerPrefs.SetInt("TaskAutoPopupDialog", value ? 1 : 0);
                PlayerPrefs.Save();
            }
        }

        public bool HavePopupTask
        {
            get
            {
                return !string.IsNullOrEmpty(this.CurrentPopupTask);
            }
        }

        public string CurrentPopupTask
        {
            get { return PlayerPrefs.GetString("TaskPopupTask", string.Empty); }
            set
            {
                PlayerPrefs.SetString("TaskPopupTask", value);
                PlayerPrefs.Save();
            }
        }

        public System.DateTime LastCompletePopupTaskTime
        {
            get
            {
                // When nothing is stored, the getter saves the current time and returns it, so the
                // first read fixes the starting point. StartPopupTaskTime instead returns the
                // current time on each read without storing it.
                string vString = PlayerPrefs.GetString("TaskLastCompletePopupTime", null);
                if (string.IsNullOrEmpty(vString))
                {
                    return this.LastCompletePopupTaskTime = System.DateTime.Now;
                }
                return System.DateTime.Parse(vString);
            }
            set
            {
                PlayerPrefs.SetString("TaskLastCompletePopupTime", value.ToString());
                PlayerPrefs.Save();
            }
        }
        public System.DateTime StartPopupTaskTime
        {
            get
            {
                string vString = PlayerPrefs.GetString("TaskStartPopupTaskTime", null);
                if (string.IsNullOrEmpty(vString))
                {
                    return System.DateTime.Now;
                }
                return System.DateTime.Parse(vString);
            }
            set
            {
                PlayerPrefs.SetString("TaskStartPopupTaskTime", value.ToString());
                PlayerPrefs.Save();
            }
        }

        /// <summary>
        /// Clears the popup task and stamps the completion time only when the name matches the
        /// current one; otherwise nothing changes. CancelPopupTask has exactly the same effect.
        /// </summary>
        public void CompletePopupTask(string popupTaskName)
        {
            string currentName = this.CurrentPopupTask;
            if (string.IsNullOrEmpty(currentName))
            {
                return;
            }

            if (currentName == popupTaskName)
            {
                this.CurrentPopupTask = string.Empty;
                this.LastCompletePopupTaskTime = System.DateTime.Now;
            }
        }

        public void CancelPopupTask(string popupTaskName)
        {
            string currentName = this.CurrentPopupTask;
            if (string.IsNullOrEmpty(currentName))
            {
                return;
            }

            if (currentName == popupTaskName)
            {
                this.CurrentPopupTask = string.Empty;
                this.LastCompletePopupTaskTime = System.DateTime.Now;
            }
        }

        #endregion
    }

    public class TaskInfo
    {
        public string TaskItemId;
        public int NeedCount;
    }

    private TaskData m_taskData;

    public TaskData Task
    {
        get
        {
            if (m_taskData == null)
            {
                m_taskData = new TaskData();
            }

            return m_taskData;
        }
    }


    /// <summary>
    /// This key and the ownership flag both use the "Fence" prefix, one holding a string and the
    /// other an int, so animal names and fence names must not coincide.
    /// </summary>
    public void SetAnimalFence(string animalName, string fencePrefabFullpath)
    {
        PlayerPrefs.SetString("Fence" + animalName, fencePrefabFullpath);
        PlayerPrefs.Save();
    }

    public string GetAnimalFencePrefabFullpath(string animalName)
    {
        return PlayerPrefs.GetString("Fence" + animalName, string.Empty);
    }

    public bool IsOwnedThisFence(string fenceName)
    {
        return PlayerPrefs.GetInt("Fence" + fenceName, 0) == 1;
    }

    public void SetOwnedThisFence(string fenceName)
    {
        PlayerPrefs.SetInt("Fence" + fenceName, 1);
        PlayerPrefs.Save();
    }

    public class GiftData
    {
        public int CurrentGiftIndex
        {
            // -1 means no gift index has been stored yet.
            get { return PlayerPrefs.GetInt("GiftIndex", -1); }
            set
            {
                PlayerPrefs.SetInt("GiftIndex", value);
                PlayerPrefs.Save();
            }
        }
        public System.DateTime LastGiftTime
        {
            get
            {
                string vString = PlayerPrefs.GetString("GiftLastTime", string.Empty);
                if (string.IsNullOrEmpty(vString))
                {
                    return System.DateTime.MinValue;
                }
                return System.DateTime.Parse(vString);
            }
            set
            {
                PlayerPrefs.SetString("GiftLastTime", value.ToString());
                PlayerPrefs.Save();
            }
        }
    }

    private GiftData m_gift;

    public GiftData Gift
    {
        get
        {
            if (m_gift == null)
            {
                m_gift = new GiftData();
            }

            return m_gift;
        }
    }

    public bool IsTreeVisible(string treeName)
    {
        // The key is the tree name itself with no prefix, so it shares the namespace with every
        // other key; a tree is visible until set otherwise.
        return PlayerPrefs.GetInt(treeName, 1) == 1;
    }

    public void SetTreeVisible(string treeName, bool visible)
    {
        PlayerPrefs.SetInt(treeName, visible ? 1 : 0);
        PlayerPrefs.Save();
    }
    public enum GameGuidePhase
    {
        sStart,
        sBeginCarTask,
        sWaitCarTask,
        sBeginCarTaskSell,
        sBeginViewFriend,
        sBeginDecorate,
        sCompleted,
        // The opening step's pig-pen prompt and its P001 game: nothing sets a phase of their own.
        sEnterP001 = sStart,
        FeedAnimalP001 = sStart
    }

    public class GameGuideData
    {
        public GameGuidePhase Phase
        {
            get { return (GameGuidePhase)PlayerPrefs.GetInt("GameGuidePhase", (int)GameGuidePhase.sStart); }
            set
            {
                PlayerPrefs.SetInt("GameGuidePhase", (int)value);
                PlayerPrefs.Save();
            }
        }
    }

    private GameGuideData m_gameGuideData;

    public GameGuideData GameGuide
    {
        get
        {
            if (m_gameGuideData == null)
            {
                m_gameGuideData = new GameGuideData();
            }

            return m_gameGuideData;
        }
    }

    public int HomeHouseLevel
    {
        // Starts at level 1 when nothing is stored.
        get { return PlayerPrefs.GetInt("HomeHouseLevel", 1); }
        set
        {
            PlayerPrefs.SetInt("HomeHouseLevel", value);
            PlayerPrefs.Save();
        }
    }
}
