/*
 * Spawns and tracks the pickups of a battle. While enabled, Update runs three countdown timers
 * that drop skill items, a resurrection stone and a treasure chest from above the stage. Killed
 * mobs call GenerateItemFromMob, which throws coins, coin chests, diamonds and weapon pieces out
 * of the body. Skill items are instantiated from prefabs; every other item comes from the
 * ObjectPool on this object, found by type through a name table built in Awake. Reset runs before
 * a battle or turn, and OnEnd saves the chest timer for the next one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class BattleItemGenerator : MonoBehaviour {
	/// <summary>
	/// Indexed by the HeroSkillType value when a skill item drops, so entry i must be the prefab
	/// for skill type i.
	/// </summary>
	public GameObject[] skillItemPrefabs;
    public GameObject battleItemHolder;
    public GameObject UIBattleItemHolder;
    public GameObject[] UIBattleItems;

    /// <summary>
    /// Gives the skill each weight in _skillWeights selects, matched by position.
    /// </summary>
    HeroSkillType[] skillTypeByConfigOrder = new HeroSkillType[] { 
        HeroSkillType.Enrage,
        HeroSkillType.Explosion,
        HeroSkillType.Freeze,
        HeroSkillType.HolyShield,
        HeroSkillType.BlackHole,
    };
    /// <summary>
    /// Piece counts for a fountain drop, picked uniformly: 1 and 2 each come up a third of the
    /// time, 3 and 4 a sixth each.
    /// </summary>
    int[] randomCoinNum = {1,1,2,2,3,4};

    private CdController _skillItemCD = null;
    private CdController _reStoneCD = null;
    private CdController _treasureCD = null;
    private int[] _skillWeights = null;
    
    /// <summary>
    /// Fly targets stored relative to UIBattleItemHolder: slot 0 for coins, 1 for diamonds and 2
    /// for the resurrection stone.
    /// </summary>
    private Vector2[] _uiPositions;
    /// <summary>
    /// Pool prefab name for each item type, used by GetBattleItem.
    /// </summary>
    private Dictionary<BattleItemType, string> typeToObjName;
    private BattleItemDropConfig _config;
    private ObjectPool _obPool;

    /// <summary>
    /// Gates the sky drops in Update. It starts false, so nothing falls before Enable is called.
    /// </summary>
    private bool _enabled = false;

    public static BattleItemGenerator Instance {
        get {
            return QuabeRex.SingleObject.Get<BattleItemGenerator>();
        }
    }

    public void Enable() {
        _enabled = true;
    }
    public void Disable() {
        _enabled = false;
    }

    void Awake() {
        Disable();
        _config = Config.Get<BattleItemDropConfig>();
        _obPool = GetComponent<ObjectPool>();

        _skillItemCD = new CdController();
        _treasureCD = new CdController();
        _reStoneCD = new CdController();

        _uiPositions = new Vector2[3];
        // Each slot comes from a UI marker's world position, converted into the holder's local
        // space.
        _uiPositions[0] = (Vector2)UIBattleItemHolder.transform.InverseTransformPoint(UIBattleItems[0].transform.position);
        _uiPositions[1] = (Vector2)UIBattleItemHolder.transform.InverseTransformPoint(UIBattleItems[1].transform.position);
        _uiPositions[2] = (Vector2)UIBattleItemHolder.transform.InverseTransformPoint(UIBattleItems[1].transform.position);
        // The stone slot sits 125 units below the diamond marker.
        _uiPositions[2] += new Vector2(0, -125);
        
        typeToObjName = new Dictionary<BattleItemType, string>();
        // Pool entry i is registered as BattleItemType i, so the pool's entries must follow the
        // enum order.
        for (int i = 0; i < _obPool.entries.Length; i++) {
            typeToObjName.Add(
                (BattleItemType)i,
                _obPool.entries[i].prefab.name
            );
        }
    }

    /// <summary>
    /// firstTimeIn is true at the start of a battle and false on a later turn. Every item in the
    /// battle holder is destroyed. The UI holder is also cleared, except that on a later turn a
    /// resurrection stone there is kept and snapped to its slot.
    /// </summary>
    public void Reset(bool firstTimeIn) {
        ResetSkyDropCD(firstTimeIn);
        ResetSkillWeights(firstTimeIn);
        
        foreach (Transform child in battleItemHolder.transform) {
            Destroy(child.gameObject);    
        }

        foreach (Transform child in UIBattleItemHolder.transform) {
            if (!firstTimeIn && child.gameObject.tag == "ResurrectionStone") {
                //ReStone不能销毁
                child.gameObject.GetComponent<ReStoneInBattle>().QuickSetPos();
            } else {
                Destroy(child.gameObject);    
            }
        }
    }

    // 处理掉落CD
    void ResetSkyDropCD(bool firstTime) {
        _skillItemCD.Active = true;
        // Each call draws a fresh random delay from the configured section.
        _skillItemCD.StartCount(_config.skillDropSection.randomValue);

        // The chest timer is armed only on the first entry. Once a chest drops the timer goes
        // inactive and stays that way, so at most one sky chest falls per battle. The count restarts
        // from the time OnEnd saved when the last turn or battle finished, so a later turn goes on
        // where the lost one stopped.
        if (firstTime) {
            _treasureCD.Active = true;
        }
        _treasureCD.StartCount(TreasureManager.Instance.GetNextTreasureGeneTime());

        // Off by default, so a turn without a stone never drops one.
        _reStoneCD.Active = false;
        if (ResurrectionManager.Instance.WillGenerateStoneInThisTurn()) {
            _reStoneCD.Active = true;
            _reStoneCD.StartCount(ResurrectionManager.Instance.GetGenerateTime());
        }
    }

    // 处理掉落概率
    void ResetSkillWeights(bool firstTimeIn) {
        // Later turns keep the weights computed on the first entry.
        if (!firstTimeIn) { return; }
        // Cloned so that zeroing locked skills leaves the config's array unchanged.
        _skillWeights = (int[])_config.skillDropWeights.Clone();
        int count = _skillWeights.Length;

        // Weight index i is read as skill type i. A skill with level 0 or less gets weight 0, and
        // count only feeds the warning below.
        for (int i = 0; i < _skillWeights.Length; i++) {
            HeroSkillType type = (HeroSkillType)i;
            if (User.Instance.GetHeroSkillLevel(type) <= 0) {
                _skillWeights[i] = 0;
                count--;
            }
        }
        if (count == 0) { Debug.LogWarning("No hero skill unlocked"); }
    }

    void Update() {
        // While disabled and once the battle has finished, every leftover item is auto-collected.
        // This repeats every frame for as long as that state holds.
        if (!_enabled) {
            if (BattleController.instance.state == GameState.Finished) {
                AutoCollectAll();
            }
            return;
        }

        UpdateSkyDrop();
    }

    void ShowCD() {
        Text tcdText = Helper.findUIText("tcdText");
        Text rcdText = Helper.findUIText("rcdText");
        tcdText.text = _treasureCD.ToString();
        rcdText.text = _reStoneCD.ToString();
    }

    void UpdateSkyDrop() {
        // 技能掉落
        if (_skillItemCD.Finished()) {
            //将 int[] 拆开为 T[] 和 int[]，分别传入 RandomByWeights
            HeroSkillType rndSkillType = BattleItemGenerator.RandomByWeight(skillTypeByConfigOrder, _skillWeights);
            RandomGenerateOneItemFromSky(
                BattleItemType.Skill,
                rndSkillType
            );
            // The timer is rearmed with a new random length before it restarts.
            _skillItemCD.timeLength = _config.skillDropSection.randomValue;
            _skillItemCD.UpdateActiveTime();
        }

        // 复活神石
        if (ResurrectionManager.Instance.WillGenerateStoneInThisTurn() &&
            _reStoneCD.Finished()) {
            RandomGenerateOneItemFromSky(
                BattleItemType.ResurrectionStone
            );
            // Only one stone drops per turn; this timer stays off until the next Reset.
            _reStoneCD.Active = false;
        }

        // 宝箱
        if (_treasureCD.Finished()) {
            RandomGenerateOneItemFromSky(
                BattleItemType.TreasureChest
            );
            _treasureCD.Active = false;
        }
    }

    /// <summary>
    /// 从天上炸一个出来
    /// </summary>
    void RandomGenerateOneItemFromSky(BattleItemType iType, HeroSkillType sType = HeroSkillType.Undefined) {
        //写死可生成的区域
        Vector3 generatePos = new Vector3(
            Random.Range(-8f, 8f),
            10,
            Z.BattleItem
        );
        // Skill items are new instances of the skill's prefab, and the null check covers a pool
        // that gives nothing back.
        GameObject go = null;

        if (iType == BattleItemType.Skill) {
            go = Instantiate(
                skillItemPrefabs[(int)sType], generatePos, Quaternion.identity  
            ) as GameObject;
            go.transform.SetParent(battleItemHolder.transform, true);
        } else {
            go = GetBattleItem(iType);
        }

        if (go == null) {
            Debug.LogWarning("!!!!!!!!!!! Null BattleItem GenerateFrom Sky " + iType);
            return;
        }
        go.transform.position = generatePos;
        go.transform.SetParent(battleItemHolder.transform, true);
        // Only the stone needs its fly target set at spawn.
        if (iType == BattleItemType.ResurrectionStone) {
            go.GetComponent<ReStoneInBattle>().FlyDestination = _uiPositions[2];
        }
    }

    /// <summary>
    /// The Dictionary indexer throws KeyNotFoundException for a type that has no pool entry.
    /// </summary>
    GameObject GetBattleItem(BattleItemType type) {
        string objName = typeToObjName[type];
        return _obPool.GetObjectForType(objName, false);
    }

    /// <summary>
    /// 根据怪来生成掉落
    /// 要分 普通方式 和 喷泉方式
    /// </summary>
    public void GenerateItemFromMob(Vector2 generatePos, MobClassType type) {
        // typeValue indexes every per-class config array below, so each of them needs an entry for
        // every MobClassType. Coins and a coin chest never drop together, a diamond is rolled
        // separately, and weapon pieces drop from every class except plain Mob. Example: with a
        // coinChestRate of 0.1, a roll of 0.05 gives a chest and no loose coins.
        int typeValue = (int)type;
        int level = LevelController.Instance.CurrentLevel;
        int stage = LevelController.Instance.CurrentStage;

        float coinChestRate = _config.coinChestDropRate[typeValue];
        float diamondRate = _config.diamondDropRate[typeValue];
        bool weponPieceDrop = (type != MobClassType.Mob);

        Vector3 genePos = new Vector3(generatePos.x, generatePos.y, Z.BattleItem);

        // 金币宝箱或者金币 一次只会掉落其一
        if (Random.value <= coinChestRate) {
            int value = (int)Config.Get<LevelConfig>()
                .GetStage(level, stage).coinInTreasure[typeValue].randomValue;
            DoGenerateItemFromMob(
                genePos, 
                BattleItemType.CoinChest,
                value
            );
        } else {
            int value = (int)Config.Get<LevelConfig>()
                .GetStage(level, stage).coin[typeValue].randomValue;
            DoGenerateItemFromMobAsFountain(
                genePos, 
                BattleItemType.Coin,
                value
            );
        }

        if (Random.value <= diamondRate) {
            int value = _config.diamondDropNum[typeValue];
            DoGenerateItemFromMob(
                genePos, 
                BattleItemType.Diamond,
                value
            );
        }

        if (weponPieceDrop) {
            int value = (int)Config.Get<LevelConfig>()
                .GetStage(level, stage).weaponPieces[typeValue].randomValue;
            DoGenerateItemFromMobAsFountain(
                genePos, 
                BattleItemType.WeaponPiece,
                value
            );
        }
    }

    // 喷泉方式生成
    public void DoGenerateItemFromMobAsFountain(Vector3 generatePos, BattleItemType type, int totalValue) {
        // The piece count never exceeds a positive value: a total of 2 with 4 picked becomes 2
        // pieces worth 1 each. A total of 0 keeps the picked count and gives pieces worth 0.
        int itemNum = randomCoinNum[Random.Range(0, randomCoinNum.Length)];
        if (totalValue < itemNum && totalValue > 0) {
            itemNum = totalValue;
        }

        // Integer division happens before the float conversion, and the first piece also carries
        // the remainder. For example, 7 over 3 pieces gives 3, 2 and 2.
        float costForEachCoinItem = totalValue / itemNum;
        int force = 0;
        GameObject coin = null;
        for (int i = 0; i < itemNum; i++) {
            coin = GetBattleItem(type);
            // The loop stops at the first null from the pool.
            if (coin == null) { break; }

            coin.transform.position = generatePos;
            coin.transform.SetParent(battleItemHolder.transform, true);

            Vector2 shootDirection = Random.insideUnitCircle.normalized; // random direction
            // A downward direction is mirrored upward, so pieces always burst up.
            if (shootDirection.y < 0) {
                shootDirection = new Vector2(shootDirection.x, -shootDirection.y);
            }
            // This is the integer overload of Range, so the force is 400 to 699.
            force = Random.Range(400, 700);
            coin.GetComponent<Rigidbody2D>().
                AddForce(shootDirection * force);

            float pieceValue = costForEachCoinItem + (i == 0 ? totalValue % itemNum : 0);
            if (type == BattleItemType.Coin) {
                coin.GetComponent<CoinInBattle>().Cost = pieceValue;
                coin.GetComponent<CoinInBattle>().FlyDestination = _uiPositions[0];
            } else if (type == BattleItemType.WeaponPiece) {
                coin.GetComponent<WeaponPieceInBattle>().Num = (ulong)pieceValue;
            }
        }
    }

    /// <summary>
    /// Unlike the fountain, one item is popped straight up with an impulse. num is the coin value
    /// for a chest and the count for a diamond, and it is ignored for other types.
    /// </summary>
    public void DoGenerateItemFromMob(Vector3 generatePos, BattleItemType type, int num) {
        GameObject go = GetBattleItem(type);
        go.transform.position = generatePos;
        go.transform.SetParent(battleItemHolder.transform, true);
        go.GetComponent<Rigidbody2D>().AddForce(
            Vector2.up * 15,
            ForceMode2D.Impulse
        );

        if (type == BattleItemType.CoinChest) {
            go.GetComponent<CoinChestInBattle>().CoinValue = num;
        }
        else if (type == BattleItemType.Diamond) {
            go.GetComponent<DiamondInBattle>().DiamondNum = num;
            go.GetComponent<DiamondInBattle>().FlyDestination = _uiPositions[1];
        }
    }

	/// <summary>
	/// Spreads num coins of equal value over num frames through a coroutine on this object.
	/// CoinChestInBattle calls it when a chest opens.
	/// </summary>
	public void GenerateCoinAsFountain (Vector2 generatePos, BattleItemType type, float costForEachCoinItem, int num) {
		StartCoroutine(DoGenerateCoinAsFountain(generatePos, type, costForEachCoinItem, num));
	}

	IEnumerator DoGenerateCoinAsFountain (Vector2 generatePos, BattleItemType type, float costForEachCoinItem, int num) {
		GameObject obj = null;

        Vector3 genePos = new Vector3(generatePos.x, generatePos.y, Z.BattleItem);

		// One coin spawns per frame, and a num of 0 or less spawns nothing.
		while (num > 0) {
			obj = GetBattleItem(type);
            obj.transform.position = genePos;
            obj.transform.SetParent(battleItemHolder.transform, true);
            obj.GetComponent<CoinInBattle>().Cost = costForEachCoinItem;
            obj.GetComponent<CoinInBattle>().FlyDestination = _uiPositions[0];
			
            Vector2 shootDirection = Random.insideUnitCircle.normalized; // random direction
            if (shootDirection.y < 0) {
            	shootDirection = new Vector2(shootDirection.x, -shootDirection.y);
            }
            float force = Random.Range(400, 700);
            obj.GetComponent<Rigidbody2D>().
                AddForce(shootDirection * force);

			num -= 1;
            yield return null;
		}
		yield return null;
	}

    public void AutoCollectAll() {
        // Items are gathered first because collecting can reparent or remove them, which would
        // change the children being walked.
        List<BaseBattleItem> list = new List<BaseBattleItem>();
        foreach (Transform t in battleItemHolder.transform) {
            BaseBattleItem item = t.gameObject.GetComponent<BaseBattleItem>();
            if (item != null) { list.Add(item); }
        }
        for (int i = 0; i < list.Count; i++) {
            list[i].AutoCollect();
        }
    }

    public void OnEnd() {
        // -1 is saved when the chest has already dropped or was never armed.
        float remainTime = _treasureCD.Active ? _treasureCD.GetTimeLeft() : -1;
        TreasureManager.Instance.SaveTimeForNextBattle(remainTime);
    }

    /// <summary>
    /// Returns the item to the pool instead of destroying it.
    /// </summary>
    public void RemoveBattleItem(GameObject obj) {
        _obPool.PoolObject(obj);
    }

    /// <summary>
    /// Weighted pick in one pass. Item i replaces the current result when a roll in [0, total so
    /// far + weight) lands at or above the total so far, which has chance weight/(total + weight).
    /// Example with weights 2 and 1: the first is always taken, then the second replaces it with
    /// chance 1/3, giving 2/3 and 1/3. A zero weight after any positive one is never picked.
    /// weights must be at least as long as enumerable.
    /// </summary>
    public static T RandomByWeight<T>(T[] enumerable, int[] weights) {
        int totalWeight = 0;
        T result = default(T);  // 如果 T 是非值类型，则返回 null，int 则为 0 。

        for (int i = 0; i < enumerable.Length; i++) {
            int weight = weights[i];
            int rand = Random.Range(0, totalWeight + weight);
            if (rand >= totalWeight) {
                result = enumerable[i];
            }
            totalWeight += weight;
        }
        return result;
    }
}
