/*
 * Keeps each item's level, the order in which items were first obtained, and two high-water copies
 * of the levels, and persists them through ES2Load. Awake loads and migrates the saved arrays, and
 * Start checks them against a separately stored level sum. getItemIDFromFloorLevel picks a
 * weighted, floor-gated random item and raises its level through getItem_LvUpItem. Every level
 * change recomputes itemTimes, notifies the other managers through allItemUpdate, and restarts
 * three save timers that Update runs down. getDataFromItemID and getData build ItemParame objects
 * from DataItem rows and the current level, cache them, and fill their display strings and effect
 * values.
 */
using UnityEngine;
using System;

public class KakeraParameMane : MonoBehaviour {
    public MainGame mainC;
    public MyManager myManaC;
    public EnemyFloorManager enemyFloorMane;
    public DataItem dataItem;
    public ParameMane parameMana;
    [HideInInspector]
    public int[] getItemID;
    [HideInInspector]
    int[] itemIDLV;
    [HideInInspector]
    public int itemTimes = 0;
    /// <summary>
    /// Raised to itemIDLV wherever itemIDLV is higher by the saveItemTime2 timer; Awake copies it
    /// back into itemIDLV wherever it is higher, so a level can't drop below this copy across
    /// loads.
    /// </summary>
    int[] itemIDLVB;//itemIDLVのバックアップ
    /// <summary>
    /// Saved under "mPP" and only ever raised to itemIDLV in indexes 150..299, 40 seconds after the
    /// last level change.
    /// </summary>
    int[] itemIDLV3C;
    int[] itemID_Syurui;

    /// <summary>
    /// Also the offset added to an item ID to reach its level slot, and a fixed number used in
    /// several floor thresholds below.
    /// </summary>
    const int itemCheck = 150;//アイテムの数
    const int itemMax = 300;

    /// <summary>
    /// Cache of built ItemParame per item ID, reused while the cached lv still equals the item's
    /// current level.
    /// </summary>
    ItemParame[] lvItemParame;
    /// <summary>
    /// Set when a new ID enters getItemID, so the next timed save also writes that list.
    /// </summary>
    bool saveChangeGetItemID = false;
    /// <summary>
    /// Countdown timers in seconds; a value above 0 is pending and -1 means idle. Each level change
    /// restarts all three.
    /// </summary>
    float saveItemTime = 0;
    float saveItemTime2 = 0;
    float saveItemTime3 = 0;

    /// <summary>
    /// Loads the saved arrays, migrates level data saved at older offsets to the itemCheck offset,
    /// clamps levels to their DataItem max, then merges the backup in.
    /// </summary>
    void Awake() {
        lvItemParame = new ItemParame[dataItem.param.Count];
        // A freshly loaded list of all zeros is treated as having no items and is reset to -1 in
        // every slot.
        getItemID = ES2Load.LoadIntArray(itemCheck, "getItemID");
        bool allZero = true;
        for (int i = 0; i < itemCheck; i++) {
            if (getItemID[i] != 0) {
                allZero = false;
                break;
            }
        }
        if (allZero) {
            for (int i = 0; i < itemCheck; i++) {
                getItemID[i] = -1;
            }
        }
        itemID_Syurui = new int[itemCheck];
        itemIDLV = ES2Load.LoadIntArray(itemMax, "itemIDLV");
        itemIDLVB = ES2Load.LoadIntArray(itemMax, "itemIDLVB");
        itemIDLV3C = ES2Load.LoadIntArray(itemMax, "mPP");
        // First migration: if only slots 0..99 hold data, they move up by 100 to 100..199 and are
        // saved; if 100..299 also holds data, the lower slots are cleared instead, so the newer
        // layout wins.
        int shift1 = 100;
        int pPadd = 0;
        for (int i = 0; i < shift1; i++) {
            if (itemIDLV[i] != 0) {
                pPadd = 1;
                break;
            }
        }
        if (pPadd == 1) {
            for (int i = shift1; i < itemMax; i++) {
                if (itemIDLV[i] != 0) {
                    pPadd = 2;
                    break;
                }
            }
        }
        if (pPadd == 1) {
            for (int i = 0; i < shift1; i++) {
                itemIDLV[shift1 + i] = itemIDLV[i];
                itemIDLV[i] = 0;
            }
            ES2Load.Save(itemIDLV, "itemIDLV");
        } else if (pPadd == 2) {
            for (int i = 0; i < shift1; i++) {
                itemIDLV[i] = 0;
            }
            ES2Load.Save(itemIDLV, "itemIDLV");
        }
        // The same 100-slot migration is applied to the backup array.
        int pPadd2 = 0;
        for (int i = 0; i < shift1; i++) {
            if (itemIDLVB[i] != 0) {
                pPadd2 = 1;
                break;
            }
        }
        if (pPadd2 == 1) {
            for (int i = shift1; i < itemMax; i++) {
                if (itemIDLVB[i] != 0) {
                    pPadd2 = 2;
                    break;
                }
            }
        }

        if (pPadd2 == 1) {
            for (int i = 0; i < shift1; i++) {
                itemIDLVB[shift1 + i] = itemIDLVB[i];
                itemIDLVB[i] = 0;
            }
            ES2Load.Save(itemIDLVB, "itemIDLVB");
        } else if (pPadd2 == 2) {
            for (int i = 0; i < shift1; i++) {
                itemIDLVB[i] = 0;
            }
            ES2Load.Save(itemIDLVB, "itemIDLVB");
        }
        // Second migration: if only 100..149 hold data among 100..299, they move up by 50 into
        // 150..199; if 150..299 also holds data, all of 0..149 is cleared.
        int dataLine = itemCheck;
        int shift2 = 50;
        int pPadd3 = 0;
        for (int i = shift1; i < dataLine; i++) {
            if (itemIDLV[i] != 0) {
                pPadd3 = 1;
                break;
            }
        }
        if (pPadd3 == 1) {
            for (int i = dataLine; i < itemMax; i++) {
                if (itemIDLV[i] != 0) {
                    pPadd3 = 2;
                    break;
                }
            }
        }
        if (pPadd3 == 1) {
            for (int i = shift1; i < dataLine; i++) {
                // Writes land at 150..199 while reads come from 100..149, so the ascending copy
                // never overwrites a value it still has to read.
                itemIDLV[shift2 + i] = itemIDLV[i];
                itemIDLV[i] = 0;
            }
            ES2Load.Save(itemIDLV, "itemIDLV");
        } else if (pPadd3 == 2) {
            for (int i = 0; i < dataLine; i++) {
                itemIDLV[i] = 0;
            }
            ES2Load.Save(itemIDLV, "itemIDLV");
        }
        // The same 50-slot migration is applied to the backup array.
        int pPadd4 = 0;
        for (int i = shift1; i < dataLine; i++) {
            if (itemIDLVB[i] != 0) {
                pPadd4 = 1;
                break;
            }
        }
        if (pPadd4 == 1) {
            for (int i = dataLine; i < itemMax; i++) {
                if (itemIDLVB[i] != 0) {
                    pPadd4 = 2;
                    break;
                }
            }
        }
        if (pPadd4 == 1) {
            for (int i = shift1; i < dataLine; i++) {
                itemIDLVB[shift2 + i] = itemIDLVB[i];
                itemIDLVB[i] = 0;
            }
            ES2Load.Save(itemIDLVB, "itemIDLVB");
        } else if (pPadd4 == 2) {
            for (int i = 0; i < dataLine; i++) {
                itemIDLVB[i] = 0;
            }
            ES2Load.Save(itemIDLVB, "itemIDLVB");
        }

        // A DataItem max of 0 means no cap; otherwise the loaded level is lowered to max, e.g. a
        // saved level 12 with max 10 becomes 10.
        for (int i = 0, ie = dataItem.param.Count; i < ie; i++) {
            DataItem.Param param = dataItem.param[i];
            if (param.max != 0) {
                if (itemIDLV[i + itemCheck] > param.max) {
                    itemIDLV[i + itemCheck] = param.max;
                }
            }
        }

        // Runs after clamping, so a backup value above the cap is copied back over the clamped
        // level.
        for (int i = 0; i < itemMax; i++) {
            if (itemIDLVB[i] > itemIDLV[i]) {
                itemIDLV[i] = itemIDLVB[i];
            }
        }
    }
    /// <summary>
    /// Compares stored and current level sums, then grants item 46 until its level reaches the
    /// value from mainParaMana.getPto15(11).
    /// </summary>
    void Start() {
        ES2Load.Delete("getItemIDB");
        // Slot 3 of myMana's getBfo25/setSaveBfo25 holds the last saved level sum; -1 means none
        // is stored yet, so the current sum is stored as the reference.
        int before25 = mainC.myMana.getBfo25(3);
        if (before25 == -1) {
            before25 = getItemLvSum();
            mainC.myMana.setSaveBfo25(3, before25);
        }
        // With 70% chance, a stored sum that differs from the current one by more than 1 zeroes
        // every level, e.g. stored 40 against a current 43. The other 30% of starts skip the
        // check.
        if (UnityEngine.Random.Range(0, 1f) < 0.7f) {
            if (before25 < getItemLvSum() - 1 || before25 > getItemLvSum() + 1) {
                for (int i = 0; i < itemMax; i++) {
                    itemIDLV[i] = 0;
                }
            }
        }
        // Each grant passes notAllItemUpdate true, so managers aren't notified per step; e.g. a
        // reset count of 5 with item 46 at level 2 grants it 3 times.
        int resetCount = (int)mainC.mainParaMana.getPto15(11);
        if (resetCount > getDataFromItemID(46).lv) {
            int p = resetCount - (int)getDataFromItemID(46).lv;
            for (int i2 = 0; i2 < p; i2++) {
                getItemIDFromItemID(46, false, true);
            }
        }
        // Cancels the main save timer the grants just set, while the backup and mPP timers stay
        // scheduled.
        saveItemTime = -1;
    }



    /// <summary>
    /// Runs one full recount and notification pass when the game begins.
    /// </summary>
    public void gameStart() {
        allItemUpdate();
    }

    /// <summary>
    /// Sums the positive levels in the level array and in its backup separately and returns the
    /// larger total, the same value stored in slot 3 after saves.
    /// </summary>
    int getItemLvSum() {
        int result = 0;
        int result2 = 0;
        for (int i = 0; i < itemMax; i++) {
            if (itemIDLV[i] >= 1) {
                result += itemIDLV[i];
            }
            if (itemIDLVB[i] >= 1) {
                result2 += itemIDLVB[i];
            }
        }
        if (result < result2) {
            result = result2;
        }
        return result;
    }

    /// <summary>
    /// Expects an item ID, not a level-array index; the itemCheck offset is added here.
    /// </summary>
    public int getItemLv(int id) {
        return itemIDLV[id + itemCheck];
    }

    /// <summary>
    /// Runs the three save timers. Since every level change restarts them, a burst of changes is
    /// written once, about 2, 2.8 or 40 seconds after the last one.
    /// </summary>
    void Update() {

        // Main save: writes the acquisition list only when it changed, always writes the levels,
        // and refreshes the stored sum used by Start.
        if (saveItemTime > 0) {
            saveItemTime -= Time.deltaTime;
            if (saveItemTime <= 0) {
                if (saveChangeGetItemID) {
                    ES2Load.Save(getItemID, "getItemID");
                }
                saveChangeGetItemID = false;
                ES2Load.Save(itemIDLV, "itemIDLV");
                int before25 = getItemLvSum();
                mainC.myMana.setSaveBfo25(3, before25);
                saveItemTime = -1;
            }
        }
        // Backup save: raises each backup entry to the current level, updates the stored sum only
        // if it differs, then writes the backup.
        if (saveItemTime2 > 0) {
            saveItemTime2 -= Time.deltaTime;
            if (saveItemTime2 <= 0) {
                for (int i = 0; i < itemMax; i++) {
                    if (itemIDLV[i] > itemIDLVB[i]) {
                        itemIDLVB[i] = itemIDLV[i];
                    }
                }
                int before25 = getItemLvSum();
                int get = mainC.myMana.getBfo25(3);
                if (before25 != get) {
                    mainC.myMana.setSaveBfo25(3, before25);
                }
                ES2Load.Save(itemIDLVB, "itemIDLVB");
                saveItemTime2 = -1;
            }
        }
        // Raises the mPP copy only in the item level range 150..299 before saving it.
        if (saveItemTime3 > 0) {
            saveItemTime3 -= Time.deltaTime;
            if (saveItemTime3 <= 0) {
                for (int i = itemCheck; i < itemMax; i++) {
                    if (itemIDLV[i] > itemIDLV3C[i]) {
                        itemIDLV3C[i] = itemIDLV[i];
                    }
                }
                ES2Load.Save(itemIDLV3C, "mPP");
                saveItemTime3 = -1;
            }
        }
    }


    /// <summary>
    /// Lowers the item's level by one; with onGetData the updated ItemParame is returned, otherwise
    /// null.
    /// </summary>
    public ItemParame notGetItemIDFromItemID(int itemID, bool onGetData = false, bool notAllItemUpdate = false) {
        notGetItem(itemID, notAllItemUpdate);
        if (onGetData) {
            return getDataFromItemID(itemID);
        } else {
            return null;
        }
    }
    /// <summary>
    /// Raises the item's level by one, or adds it at level 1; returns the updated ItemParame only
    /// when onGetData is true.
    /// </summary>
    public ItemParame getItemIDFromItemID(int itemID, bool onGetData = false, bool notAllItemUpdate = false) {
        getItem_LvUpItem(itemID, notAllItemUpdate);
        if (onGetData) {
            return getDataFromItemID(itemID);
        } else {
            return null;
        }
    }

    /// <summary>
    /// Chooses and grants one item for a floor: fixed early-floor rewards first, then a weighted
    /// pick by a per-item score, followed by many rules that reroll or replace the pick, and
    /// finally the level-up.
    /// </summary>
    public ItemParame getItemIDFromFloorLevel(int floor) {

        // On floors 349, 449, 549, 749 and 849, with 50% chance, the early return happens only
        // when the special item's level already reaches its non-zero max; otherwise control falls
        // through.
        if (UnityEngine.Random.Range(0, 1f) < 0.5f) {
            if (floor == 349 || floor == 449 || floor == 549) {
                int dd = 30;
                if (floor == 449 && UnityEngine.Random.Range(0, 1f) < 0.4f) {
                    dd = 29;
                }
                DataItem.Param addParameter = dataItem.param[dd];
                if (addParameter.max != 0) {
                    if (itemIDLV[dd + itemCheck] >= addParameter.max) {
                        getItem_LvUpItem(dd);
                        return getDataFromItemID(dd);
                    }
                }
            }
            if (floor == 749 || floor == 849) {
                int dd = 32;
                if (floor == 849 && UnityEngine.Random.Range(0, 1f) < 0.4f) {
                    dd = 31;
                }
                DataItem.Param addParameter = dataItem.param[dd];
                if (addParameter.max != 0) {
                    if (itemIDLV[dd + itemCheck] >= addParameter.max) {
                        getItem_LvUpItem(dd);
                        return getDataFromItemID(dd);
                    }
                }
            }
        }

        // Floors up to 29 grant item 44 while it is still at level 0, then items 2 or 1 up to
        // floor 79; from floor 80 on, the weighted pick below runs.
        if (floor <= 29) {
            int lv44 = getDataFromItemID(44).lv;
            if (lv44 == 0) {
                int itemID = 44;
                getItem_LvUpItem(itemID);
                return getDataFromItemID(itemID);
            }
        }
        if (floor <= 59) {
            int itemID = 2;
            getItem_LvUpItem(itemID);
            return getDataFromItemID(itemID);
        } else if (floor <= 79) {
            int itemID = 1;
            if (mainC.mainParaMana.resetTimes != 0) {
                itemID = 2;
            }
            if (mainC.mainParaMana.resetTimes >= 5) {
                if (UnityEngine.Random.Range(0, 1f) < 0.3f) {
                    itemID = 1;
                } else {
                    itemID = 2;
                }
            }
            getItem_LvUpItem(itemID);
            return getDataFromItemID(itemID);
        }


        int count = dataItem.param.Count;
        // On floors above 200, 1% of calls treat the floor as 9999, which pushes randomRand to its
        // 0.999 cap so any item with a level below its max can be picked.
        if (floor > 200 && UnityEngine.Random.Range(0, 1f) < 0.01f) {
            floor = 9999;
        }
        int[] number = new int[count];
        float[] random = new float[count];
        float drop_hate = 0;
        int maxedCount = 0;
        // Items at a non-zero max get score -1 and are counted in maxedCount; the rest get a score
        // that grows with droprank, droprank2 and level.
        for (int i = 0; i < count; i++) {
            int lv = itemIDLV[i + itemCheck];
            DataItem.Param addParameter = dataItem.param[i];
            if (addParameter.max <= lv && addParameter.max != 0) {
                number[i] = i;
                random[i] = -1;
                maxedCount++;
            } else {
                float addDrop = addParameter.droprank;
                float addDrop2 = addParameter.droprank2;
                // E.g. droprank 1, droprank2 0.2, level 5: 1 + (0.5 + 0.5) * (1 + 0.2 * 0.5 * 5) =
                // 2.5.
                float drop_offset = addDrop + (0.5f + addDrop * 0.5f) * (1 + addDrop2 * 0.5f * lv);
                if (drop_offset > drop_hate) {
                    drop_hate = drop_offset;
                }
                number[i] = i;
                random[i] = drop_offset;
            }
        }

        // Sorts scores ascending and carries the item IDs in number along, so the -1 entries for
        // maxed items come before non-negative scores and number[maxedCount..] lists the others
        // from lowest score up.
        for (int i = 0; i < count; i++) {
            for (int j = i; j < count; j++) {
                if (random[i] > random[j]) {
                    float wk = random[j];
                    random[j] = random[i];
                    random[i] = wk;
                    int wkInt = number[j];
                    number[j] = number[i];
                    number[i] = wkInt;
                }
            }
        }


        // Sets how far up the sorted list a pick may reach: e.g. floor 500 gives 0.4 plus up to
        // 0.05, so with 40 eligible items the index falls among the lowest 18.
        float randomRand = floor * 0.0008f + UnityEngine.Random.Range(0f, 0.05f);
        if (randomRand > 0.999f) {
            randomRand = 0.999f;
        }
        // The offset by maxedCount skips maxed items; randomRand stays below 1, so the index never
        // reaches count.
        int dropID = number[maxedCount + (int)((count - maxedCount) * UnityEngine.Random.Range(0f, randomRand))];

        // Before any reset, item 36 becomes item 2; at item 1 or 2 level 400+, 75% of picks become
        // item 36 while its level is at most 65% of theirs.
        if (dropID == 36) {
            if (mainC.mainParaMana.resetTimes == 0) {
                dropID = 2;
            }
        }
        if (dropID == 1 || dropID == 2) {
            int baseLv = getDataFromItemID(dropID).lv;
            if (baseLv >= 400 && UnityEngine.Random.Range(0, 1f) <= 0.75f) {
                int lv36 = getDataFromItemID(36).lv;
                if (lv36 <= baseLv * 0.65f) {
                    dropID = 36;
                }
            }
        }
        // Item 39 at level 0 is forced once the floor beats a random threshold of about 165 plus
        // up to 119.
        int lv39 = getDataFromItemID(39).lv;
        if (lv39 == 0 && floor > 180 - 15 + UnityEngine.Random.Range(0, UnityEngine.Random.Range(10, 120))) {
            dropID = 39;
        }
        // Raises the floor used by the later checks: +50 with 6% chance, +100 with 2%, +150 with
        // 0.5%.
        float rdd = UnityEngine.Random.Range(0f, 1f);
        if (rdd <= 0.06f) {
            floor += 50;
        } else if (rdd <= 0.08) {
            floor += 100;
        } else if (rdd <= 0.085) {
            floor += itemCheck;
        }
        // True 84% of the time; while it is true, every gate below that tests alw replaces or
        // rerolls the pick.
        bool alw = UnityEngine.Random.Range(0, 1f) > 0.16f;

        // Item 26 stands only on floors one below a multiple of 100 with level-dependent minimums;
        // otherwise it is rerolled within 94% of the range. Item 36 is rerolled above floor 500
        // or, with 20% chance, on floors one below a multiple of 50.
        if (dropID == 26) {
            int lv = getDataFromItemID(dropID).lv;
            if (alw || (floor + 1) % 100 != 0 || (lv <= 0 && floor < 500 || lv <= 1 && floor < 1100 || lv >= 2 && floor < 1500)) {
                dropID = number[maxedCount + (int)((count - maxedCount) * UnityEngine.Random.Range(0f, randomRand * 0.94f))];
            }
        } else if (dropID == 36) {
            if ((floor + 1) % 50 == 0 && UnityEngine.Random.Range(0, 1f) < 0.2f || floor > 500) {
                dropID = number[maxedCount + (int)((count - maxedCount) * UnityEngine.Random.Range(0f, randomRand * 0.94f))];
            }
        }
        // Rare items stand only when alw is false, floor + 1 is a multiple of 50 or 100, and the
        // floor clears a level-based minimum; e.g. item 4 at level 10 needs floor 550 or more,
        // else it becomes item 2.
        if (dropID == 4) {
            int lv = getDataFromItemID(dropID).lv;
            if (lv > 9) {
                if (alw || (floor + 1) % 50 != 0 || floor < itemCheck + 40 * lv) {
                    dropID = 2;
                }
            }
        } else if (dropID == 6) {
            int lv = getDataFromItemID(dropID).lv;
            if (lv > 20) {
                if (alw || (floor + 1) % 50 != 0 || floor < itemMax) {
                    dropID = 1;
                }
            }
        } else if (dropID == 34 || dropID == 35) {
            int lv = getDataFromItemID(dropID).lv;
            if (alw || (floor + 1) % 50 != 0 || (lv <= 0 && floor < 350 || lv >= 1 && floor < 400 + lv * 36)) {
                dropID = 2;
            }
        } else if (dropID == 37 || dropID == 38) {
            int lv = getDataFromItemID(dropID).lv;
            int lv3Below = getDataFromItemID(dropID - 3).lv;
            if (lv3Below == 0 || alw || (floor + 1) % 50 != 0 || (lv <= 0 && floor < 500 || lv >= 1 && floor < 600 + lv * 45)) {
                dropID = 2;
            }
        } else if (dropID == 23) {
            int lv = getDataFromItemID(dropID).lv;
            if (alw || (floor + 1) % 50 != 0 || (lv <= 0 && floor < 250 || lv == 1 && floor < itemMax || lv >= 2 && floor < 350 + lv * 35 + (lv >= 6 ? 100 : 0))) {
                dropID = 2;
            }
        } else if (dropID == 25) {
            int lv = getDataFromItemID(dropID).lv;
            // E.g. at level 2 the minimum is 110 + 180 + 24 = 314, so floor 349 with alw false
            // keeps item 25.
            if (alw || (floor + 1) % 50 != 0 || floor < 110 + 90 * lv + lv * lv * 6 + (lv >= 7 ? itemCheck : 0) + (lv >= 9 ? 90 : 0)) {
                dropID = 2;
            }
        } else if (dropID == 21 || dropID == 22) {
            int lv = getDataFromItemID(dropID).lv;
            // E.g. at level 3 the minimum is 101 + 108 + 100 = 309, so floor 399 qualifies and 299
            // does not.
            if (alw || (floor + 1) % 100 != 0 || floor < 101 + 36 * lv + (lv >= 3 ? 100 : 0) + (lv >= 5 ? 70 : 0) + (lv >= 10 ? 90 : 0) + (lv >= 25 ? 80 : 0) + (lv >= 35 ? 80 : 0)) {
                dropID = 2;
            }
        } else if (dropID == 27 || dropID == 28) {
            int lv = getDataFromItemID(dropID).lv;
            if (alw || (floor + 1) % 100 != 0 || floor < 132 + 33 * lv + (lv >= 3 ? 100 : 0) + (lv >= 5 ? 80 : 0) + (lv >= 10 ? 90 : 0) + (lv >= 25 ? 90 : 0) + (lv >= 35 ? 80 : 0)) {
                dropID = 2;
            }
        }


        // Level-based floor gates without the alw roll; e.g. item 33 at level 3 needs floor 20 or
        // more (20*3*2 - 100), and item 39 at level 5 needs 180 + 180 + 60 = 420.
        if (dropID == 33) {
            int lv = getDataFromItemID(dropID).lv;
            if (floor < 20 * lv * (lv - 1) - 100) {
                dropID = 2;
            }

        } else if (dropID == 39) {
            int lv = getDataFromItemID(dropID).lv;
            if (lv != 0) {
                int plusFloor = 0;
                if (lv >= 10) {
                    plusFloor = itemCheck + lv * 8;
                } else if (lv >= 5) {
                    plusFloor = 60 + (lv - 5) * 8;
                }
                if (floor < 180 + lv * 36 + plusFloor) {
                    dropID = 2;
                }
            }
        } else if (dropID == 40) {
            int lv = getDataFromItemID(dropID).lv;
            if (floor < 250 + 39 * lv) {
                dropID = 1;
            }
        } else if (dropID == 41) {
            // Items 41, 42 and 43 also need item 40 at level 1 or more, and item 43 needs item 42
            // too; otherwise they become item 1.
            int lv40 = getDataFromItemID(40).lv;
            int lv = getDataFromItemID(dropID).lv;
            if (lv40 == 0 || floor < 290 + 190 * lv) {
                dropID = 1;
            }
        } else if (dropID == 42) {
            int lv40 = getDataFromItemID(40).lv;
            int lv = getDataFromItemID(dropID).lv;
            if (lv40 == 0 || floor < 240f + 2.4f * lv) {
                dropID = 1;
            }
        } else if (dropID == 43) {
            int lv40 = getDataFromItemID(40).lv;
            int lv42 = getDataFromItemID(42).lv;
            int lv = getDataFromItemID(dropID).lv;
            if (lv40 == 0 || lv42 == 0 || floor < 320f + 4.6f * lv) {
                dropID = 1;
            }
        }
        // Items 10, 12, 14 and 16 at level 210 or more give way to item 2 with 70% chance; item 44
        // and item 45 have level-based floor minimums.
        if (dropID == 10 || dropID == 12 || dropID == 14 || dropID == 16) {
            int lv = getDataFromItemID(dropID).lv;
            if (lv >= 210 && UnityEngine.Random.Range(0, 1f) < 0.7f) {
                dropID = 2;
            }
        } else if (dropID == 44) {
            int lv = getDataFromItemID(dropID).lv;
            if (lv >= 1) {
                if (floor <
                100 + 4 * lv + (lv >= 5 ? 50 : 0) + (lv >= 10 ? 70 : 0)
                + (lv >= 40 ? 70 : 0) + (lv >= 60 ? 70 : 0) + (lv >= 70 ? 70 : 0)) {
                    dropID = 2;
                }
            }
        } else if (dropID == 45) {
            int lv = getDataFromItemID(dropID).lv;
            if (floor < 500 + 6 * lv && floor < 900) {
                dropID = 1;
            }
        }


        // Items 31 and 32 only stand above floor 599; below that they become 29 and 30.
        if (dropID == 31 && floor <= 599) {
            dropID = 29;
        }
        if (dropID == 32 && floor <= 599) {
            dropID = 30;
        }
        // When item 1's level is under half of item 2's, 45% of item 2 picks become item 1.
        if (dropID == 2) {
            int lv2 = getDataFromItemID(dropID).lv;
            int lv1 = getDataFromItemID(1).lv;
            if (lv1 < lv2 * 0.5 && UnityEngine.Random.Range(0, 1f) <= 0.45f) {
                dropID = 1;
            }
        }
        // On floors 499 and up that are one below a multiple of 50, item 1 or 2 becomes 29 or 30
        // with 75% chance, otherwise a reroll within 95% of the range.
        if (dropID == 1) {
            if ((floor + 1) % 50 == 0 && floor >= 499) {
                if (UnityEngine.Random.Range(0, 1f) <= 0.75f) {
                    dropID = 29;
                } else {
                    dropID = number[maxedCount + (int)((count - maxedCount) * UnityEngine.Random.Range(0f, randomRand * 0.95f))];
                }
            }
        } else if (dropID == 2) {
            if ((floor + 1) % 50 == 0 && floor >= 499) {
                if (UnityEngine.Random.Range(0, 1f) <= 0.75f) {
                    dropID = 30;
                } else {
                    dropID = number[maxedCount + (int)((count - maxedCount) * UnityEngine.Random.Range(0f, randomRand * 0.95f))];
                }
            }
        }
        // Repeats the item 26 floor and level gate without the alw roll, since earlier rules can
        // land on 26 again.
        if (dropID == 26) {
            int lv = getDataFromItemID(dropID).lv;
            if ((floor + 1) % 100 != 0 || (lv <= 0 && floor < 500 || lv <= 1 && floor < 1100 || lv >= 2 && floor < 1500)) {
                dropID = number[maxedCount + (int)((count - maxedCount) * UnityEngine.Random.Range(0f, randomRand * 0.95f))];
            }
        }

        // A pick already at its non-zero max falls back to item 1 (30%) or item 2 (70%).
        DataItem.Param addParameter2 = dataItem.param[dropID];
        if (addParameter2.max != 0) {
            if (itemIDLV[dropID + itemCheck] >= addParameter2.max) {
                if (UnityEngine.Random.Range(0, 1f) < 0.3f) {
                    dropID = 1;
                } else {
                    dropID = 2;
                }
            }
        }

        // From floor 569 items 1 and 2 become 29 and 30, and from 849 or 899 (chosen by a coin
        // flip) they move on to 31 and 32.
        if (dropID == 1 && floor >= 569) {
            dropID = 29;
        }
        if (dropID == 2 && floor >= 569) {
            dropID = 30;
        }
        if (dropID == 1 || dropID == 29) {
            if (floor >= (UnityEngine.Random.Range(0f, 1f) < 0.5 ? 899 : 849)) {
                dropID = 31;
            }
        }
        if (dropID == 2 || dropID == 30) {
            if (floor >= (UnityEngine.Random.Range(0f, 1f) < 0.5 ? 899 : 849)) {
                dropID = 32;
            }
        }
        // From floor 199, items 1 and 2 at level 1000 or more become 29 or 30 with 30% chance.
        if (floor >= 199) {
            if (dropID == 1) {
                if (getDataFromItemID(dropID).lv >= 1000 && UnityEngine.Random.Range(0, 1f) < 0.3f) {
                    dropID = 29;
                }
            } else if (dropID == 2) {
                if (getDataFromItemID(dropID).lv >= 1000 && UnityEngine.Random.Range(0, 1f) < 0.3f) {
                    dropID = 30;
                }
            }
        }

        // Rechecks the max after the upgrades above, which can pick a capped item.
        addParameter2 = dataItem.param[dropID];
        if (addParameter2.max != 0) {
            if (itemIDLV[dropID + itemCheck] >= addParameter2.max) {
                if (UnityEngine.Random.Range(0, 1f) < 0.3f) {
                    dropID = 1;
                } else {
                    dropID = 2;
                }
            }
        }
        // Item 46 is never granted from floors; it is rerolled within 99% of the range until
        // another ID comes up.
        if (dropID == 46) {
            while (true) {
                dropID = number[maxedCount + (int)((count - maxedCount) * UnityEngine.Random.Range(0f, randomRand * 0.99f))];
                if (dropID != 46) {
                    break;
                }
            }
        }
        // The returned ItemParame is rebuilt, since the cached level no longer matches.
        getItem_LvUpItem(dropID);
        return getDataFromItemID(dropID);
    }

    /// <summary>
    /// Lowers the level stored at itemID + itemCheck, refreshes unless told not to, and restarts
    /// all three save timers.
    /// </summary>
    void notGetItem(int itemID, bool notAllItemUpdate = false) {
        itemIDLV[itemID + itemCheck]--;
        if (!notAllItemUpdate) {
            allItemUpdate();
        }
        saveItemTime = 2;
        saveItemTime2 = 2.8f;
        saveItemTime3 = 40;
    }

    /// <summary>
    /// Searches the acquisition list for itemID: a found item gains one level, and a new one takes
    /// the first -1 slot at level 1. With no free slot, nothing changes but the refresh and timers
    /// still run.
    /// </summary>
    void getItem_LvUpItem(int itemID, bool notAllItemUpdate = false) {
        int times = getItemID.Length;
        int after = -1;
        for (int i = 0; i < times; i++) {
            if (getItemID[i] == itemID) {
                after = i;
                break;
            }
        }
        if (after == -1) {
            for (int i = 0; i < times; i++) {
                if (getItemID[i] == -1) {
                    saveChangeGetItemID = true;
                    getItemID[i] = itemID;
                    itemIDLV[itemID + itemCheck] = 1;
                    break;
                }
            }
        } else {
            // A first grant sets the level to exactly 1 rather than adding to what is stored.
            itemIDLV[itemID + itemCheck]++;
        }
        if (!notAllItemUpdate) {
            allItemUpdate();
        }
        // Restarting the timers on every call delays the writes until grants stop for 2, 2.8 and
        // 40 seconds.
        saveItemTime = 2.0f;
        saveItemTime2 = 2.8f;
        saveItemTime3 = 40;
    }

    /// <summary>
    /// Recounts items at level 1 or more, then tells the five dependent managers to re-read item
    /// data in a fixed order.
    /// </summary>
    void allItemUpdate() {
        itemTimes = 0;
        // Scans only the item level range 150..299.
        for (int i = itemIDLV.Length, j = itemCheck; j < i; j++) {
            if (itemIDLV[j] >= 1) {
                itemTimes++;
            }
        }
        myManaC.updateItem();
        enemyFloorMane.updateItem();
        parameMana.updateItem();
        mainC.zikkouSkillManeC.updateItem();
        mainC.updateItem();
    }

    /// <summary>
    /// Returns the index of the first -1 slot, which, with slots filled from the front, equals the
    /// number of items obtained.
    /// </summary>
    public int getItemTimes() {
        int times = getItemID.Length;
        int after = 0;
        for (int i = 0; i < times; i++) {
            if (getItemID[i] == -1) {
                after = i;
                break;
            }
        }
        return after;
    }


    /// <summary>
    /// Fills t's name, description and effect text from its item ID and level.
    /// </summary>
    void setShopStrData(ItemParame t) {
        int num = t.itemID;
        string name = string.Empty;
        string setumei = string.Empty;
        string prmae = string.Empty;
        // Text comes from L.g_item with keys built as "con" + id + "name" and "con" + id + "setu";
        // the name shows the current stored level followed by "LV".
        name = L.g_item("con" + num + "name") + " " + itemIDLV[num + itemCheck] + "LV";
        setumei = L.g_item("con" + num + "setu");
        prmae = "+[0]" + t.paraAfter;
        float defaultPara = 0;
        bool k = false;
        int lv = t.lv;
        if (t.limitLine != 0) {
            if (lv < t.limitLine) {
                defaultPara = t.i1 * lv;
            } else {
                defaultPara = t.i1 * t.limitLine + t.limitI1 * (lv - t.limitLine);
            }
        } else {
            defaultPara = t.i1 * lv + lv * (lv - 1f) * 0.5f * t.i2;
        }
        // Items 1, 2 and 29..32 pass through stacked compression steps, each applied only above
        // its threshold, e.g. 30000 becomes 30000 * 0.88 + 3000 = 29400; the result is floored and
        // cut down to a multiple of 5.
        if (num == 1 || num == 2 || (num >= 29 && num <= 32)) {
            if (defaultPara > 25000) {
                defaultPara = defaultPara * 0.88f + 3000;
            }
            if (defaultPara > 50000) {
                defaultPara = defaultPara * 0.82f + 9000;
            }
            if (defaultPara > 100000) {
                defaultPara = defaultPara * 0.7f + 30000.002f;
            }
            if (defaultPara > 500000) {
                defaultPara = defaultPara * 0.65f + 175000;
            }
            if (defaultPara > 1000000) {
                defaultPara = defaultPara * 0.6f + 400000;
            }
            if (defaultPara > 10000000) {
                defaultPara = defaultPara * 0.5f + 5000000;
            }
            if (defaultPara > 100000000) {
                defaultPara = defaultPara * 0.5f + 50000000;
            }
            defaultPara = Mathf.Floor(defaultPara);
            defaultPara -= defaultPara % 5f;
        } else if (num == 36) {
            if (lv >= 10) {
                defaultPara *= 4;
            }
            if (lv >= 50) {
                defaultPara *= 4;
            }
            if (lv >= 100) {
                defaultPara *= 4;
            }
            if (lv >= 500) {
                defaultPara *= 4;
            }
            if (lv >= 1000) {
                defaultPara *= 4;
            }
            if (lv >= 5000) {
                defaultPara *= 4;
            }
            if (lv >= 10000) {
                defaultPara *= 4;
            }
            if (lv >= 50000) {
                defaultPara *= 4;
            }
        } else if (num == 46) {
            k = true;
            defaultPara = 20 * lv + lv * (lv - 1) * 0.5f * 2f;
        }
        // Whole values above 950 are formatted through L.Tani and all others printed as plain
        // numbers; item 46 always goes through L.Tani.
        if (!k) {
            prmae = prmae.Replace("[0]", ((defaultPara > 950f && (defaultPara * 10f) % 10 == 0) ? L.Tani(defaultPara) : (defaultPara).ToString()) + string.Empty);
        } else {
            prmae = prmae.Replace("[0]", L.Tani(defaultPara) + string.Empty);
        }
        t.name = name;
        t.setumei = setumei;
        t.prmae = prmae;
    }

    /// <summary>
    /// Repeats setShopStrData's value calculation without building text; samplePlusLV previews the
    /// value at a level offset from the current one.
    /// </summary>
    public float getPara(int itemID, int samplePlusLV = 0) {
        ItemParame t = getDataFromItemID(itemID);
        int lv = t.lv;
        if (samplePlusLV != 0) {
            lv += samplePlusLV;
        }
        float defaultPara = 0;
        if (t.limitLine != 0) {
            if (lv < t.limitLine) {
                defaultPara = t.i1 * lv;
            } else {
                defaultPara = t.i1 * t.limitLine + t.limitI1 * (lv - t.limitLine);
            }
        } else {
            defaultPara = t.i1 * lv + lv * (lv - 1f) * 0.5f * t.i2;
        }
        if (itemID == 1 || itemID == 2 || (itemID >= 29 && itemID <= 32)) {
            if (defaultPara > 25000) {
                defaultPara = defaultPara * 0.88f + 3000;
            }
            if (defaultPara > 50000) {
                defaultPara = defaultPara * 0.82f + 9000;
            }
            if (defaultPara > 100000) {
                defaultPara = defaultPara * 0.7f + 30000.002f;
            }
            if (defaultPara > 500000) {
                defaultPara = defaultPara * 0.65f + 175000;
            }
            if (defaultPara > 1000000) {
                defaultPara = defaultPara * 0.6f + 400000;
            }
            if (defaultPara > 10000000) {
                defaultPara = defaultPara * 0.5f + 5000000;
            }
            if (defaultPara > 100000000) {
                defaultPara = defaultPara * 0.5f + 50000000;
            }
            defaultPara = Mathf.Floor(defaultPara);
            defaultPara -= defaultPara % 5f;
        } else if (itemID == 36) {
            if (lv >= 10) {
                defaultPara *= 4;
            }
            if (lv >= 50) {
                defaultPara *= 4;
            }
            if (lv >= 100) {
                defaultPara *= 4;
            }
            if (lv >= 500) {
                defaultPara *= 4;
            }
            if (lv >= 1000) {
                defaultPara *= 4;
            }
            if (lv >= 5000) {
                defaultPara *= 4;
            }
            if (lv >= 10000) {
                defaultPara *= 4;
            }
            if (lv >= 50000) {
                defaultPara *= 4;
            }
        } else if (itemID == 46) {
            defaultPara = 20 * lv + lv * (lv - 1) * 0.5f * 2f;
        }
        return defaultPara;
    }

    public int getSort_syuruiFromGet(int listContentID) {
        return itemID_Syurui[listContentID];
    }

    /// <summary>
    /// Looks up an ItemParame by acquisition-list slot; an empty slot (-1) resolves to item 0.
    /// </summary>
    public ItemParame getData(int listContentID) {
        int itemID = getItemID[listContentID];
        if (itemID == -1) {
            itemID = 0;
        }
        // The cache is checked against the live level, so any level change rebuilds the entry on
        // its next lookup.
        if (lvItemParame[itemID] != null) {
            if (lvItemParame[itemID].lv == itemIDLV[itemID + itemCheck]) {
                return lvItemParame[itemID];
            }
        }
        DataItem.Param addParameter = dataItem.param[itemID];
        ItemParame t = new ItemParame(
            itemID, itemIDLV[itemID + itemCheck],
            addParameter.plusPara, addParameter.plusPara2,
            addParameter.plusLimitPara, addParameter.plusLimitLine,
            addParameter.prameAfterStr, addParameter.sort
        );
        setShopStrData(t);
        lvItemParame[itemID] = t;
        return t;
    }
    /// <summary>
    /// Same cached build as getData, but keyed directly by item ID.
    /// </summary>
    public ItemParame getDataFromItemID(int itemID) {
        if (lvItemParame[itemID] != null) {
            if (lvItemParame[itemID].lv == itemIDLV[itemID + itemCheck]) {
                return lvItemParame[itemID];
            }
        }
        DataItem.Param addParameter = dataItem.param[itemID];
        ItemParame t = new ItemParame(
            itemID, itemIDLV[itemID + itemCheck],
            addParameter.plusPara, addParameter.plusPara2,
            addParameter.plusLimitPara, addParameter.plusLimitLine,
            addParameter.prameAfterStr, addParameter.sort
        );
        setShopStrData(t);
        lvItemParame[itemID] = t;
        return t;
    }


}
