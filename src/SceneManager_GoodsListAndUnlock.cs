/*
 * Lays out and scrolls the consumable goods row of the shop, and builds the review prompt and the
 * item-unlock window. MakeShopGoodsList and MoveShopGoodsList each rebuild the same ten-slot goods
 * table from m_ItemInfo and m_ShopConsumableGoods. Both then walk ten columns 0.25 apart, starting
 * at -1 plus m_ListShopGoodsPositionX; MakeShopGoodsList creates the item, lock, sold, new and
 * price UI elements, and MoveShopGoodsList only moves them. Scrolling keeps its state on the
 * singleton: m_NowA is the velocity, m_ListShopGoodsPositionX is the offset within one column, and
 * m_ListStartShopGoodsIndex is the first visible goods index. Every UI element of a goods entry is
 * keyed by its item ID plus 100, the same key DispItemUnlock uses when it pushes process states.
 * CheckDispItemUnlock and DispItemUnlock share bit flags in m_SaveData.item_state.
 */
using UnityEngine;
public partial class SceneManager : SingletonMonoBehaviour<SceneManager> {

    /// <summary>
    /// Creates every UI element for the visible consumable goods. MoveShopGoodsList never creates
    /// UI itself; it only moves what this method made, and it calls this method again after the
    /// start index wraps.
    /// </summary>
    public static void MakeShopGoodsList() {
        // Slot i holds the goods value whose item ID matches the first m_ItemInfo entry, among the
        // first 30, that has shop number 101 + i. The slot stays 0 when no entry has that shop
        // number or when its item ID is not among the first m_ShopConsumableIndexMax consumable
        // goods.
        int[] goods = new int[10];
        for (int i = 0; i < 10; i++) {
            for (int j = 0; j < 30; j++) {
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[j].m_ShopNumber == i + 101) {
                    for (int k = 0; k < SingletonMonoBehaviour<SceneManager>.Instance.m_ShopConsumableIndexMax; k++) {
                        if (SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[j].m_Item_ID == SceneManager.GetItemID(SingletonMonoBehaviour<SceneManager>.Instance.m_ShopConsumableGoods[k])) {
                            goods[i] = SingletonMonoBehaviour<SceneManager>.Instance.m_ShopConsumableGoods[k];
                            break;
                        }
                    }
                    // The search stops at the first item info with this shop number, whether or
                    // not a goods match was found for it.
                    break;
                }
            }
        }
        int startIndex = SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopGoodsIndex;
        float posX = -1f + SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX;
        float spacing = 0.25f;
        // The first three columns are reserved for leading blanks. With start index 0 the goods
        // begin at index 0 after three blank columns; with start index 5 there are no blanks and
        // drawing starts at goods[2], in the leftmost column at -1 plus the offset.
        int goodsIndex = startIndex - 3;
        if (goodsIndex < 0) {
            goodsIndex = 0;
        }
        for (int l = 0; l < 10; l++) {
            // A leading blank column only advances posX. With start index 1, columns 0 and 1 are
            // blank, so goods[0] lands at -0.5 plus the offset.
            if (startIndex + l < 3) {
                posX += spacing;
            } else if (goods[goodsIndex] == 0) {
                if (goodsIndex == 9) {
                    continue;
                }
                goodsIndex++;
            } else {
                // The item ID plus 100 is the key of every UI element for this goods entry, and
                // item_state and m_ItemInfo below are indexed by that key minus 101.
                int uiIndex = SceneManager.GetItemID(goods[goodsIndex]) + 100;
                int goodsId = goods[goodsIndex];
                UIManager.MakeUI(UIManager.eUIID.UI05LY0001_SHOPITEM, uiIndex, true);
                UIManager.SetPosition(UIManager.eUIID.UI05LY0001_SHOPITEM, posX, -0.1f, 0f, uiIndex);
                UIManager.SetProcessState(UIManager.eUIID.UI05LY0001_SHOPITEM, UIManager.eProcessState.Non, uiIndex);
                UIManager.SetItemTex(UIManager.eUIID.UI05LY0001_SHOPITEM, uiIndex, goodsId);
                UIManager.SetStretchTex(UIManager.eUIID.UI05LY0001_SHOPITEM, uiIndex, false);
                UIManager.SetStretchPos(UIManager.eUIID.UI05LY0001_SHOPITEM, uiIndex, false);
                // A negative goods value, or one of 100 or more, is drawn greyed with the hint
                // state, and the lock overlay further down is added for both cases.
                if (goodsId < 0) {
                    UIManager.SetColor(UIManager.eUIID.UI05LY0001_SHOPITEM, uiIndex, new Color(0.5f, 0.5f, 0.5f, 0.5f), string.Empty);
                    UIManager.SetProcessState(UIManager.eUIID.UI05LY0001_SHOPITEM, UIManager.eProcessState.ShopConsumbleHint, uiIndex);
                } else if (goodsId >= 100) {
                    UIManager.SetColor(UIManager.eUIID.UI05LY0001_SHOPITEM, uiIndex, new Color(0.5f, 0.5f, 0.5f, 0.5f), string.Empty);
                    UIManager.SetProcessState(UIManager.eUIID.UI05LY0001_SHOPITEM, UIManager.eProcessState.ShopConsumbleHint, uiIndex);
                } else {
                    bool isSoldOut = false;
                    bool isRepeatable = false;
                    // Goods 24, 25 and 26 stay buyable while m_TargetGalviroPoint plus their
                    // m_ParamA stays under c_GalviroPntMax; once the sum reaches the cap they show
                    // as sold out instead of owned.
                    if (goodsId - 1 == 23 || goodsId - 1 == 24 || goodsId - 1 == 25) {
                        int paramA = SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[goodsId - 1].m_ParamA;
                        if (SingletonMonoBehaviour<SceneManager>.Instance.m_TargetGalviroPoint + paramA < SceneManager.c_GalviroPntMax) {
                            isRepeatable = true;
                        } else {
                            isSoldOut = true;
                        }
                    }
                    // Goods 30 is never marked as owned. It shows as sold out only when
                    // AllGalviroLvMax reports true.
                    if (goodsId == 30) {
                        isRepeatable = true;
                    }
                    if (goodsId == 30 && SceneManager.AllGalviroLvMax()) {
                        isSoldOut = true;
                    }
                    // The sold overlay appears when the item is already held and not repeatable,
                    // or when a rule above marked it sold out. For example, goods 5 with
                    // get_item_num[4] = 1 shows as sold, while goods 30 held any number of times
                    // stays buyable until the level check passes.
                    if ((SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.get_item_num[goodsId - 1] > 0 && !isRepeatable) || isSoldOut) {
                        UIManager.SetColor(UIManager.eUIID.UI05LY0001_SHOPITEM, uiIndex, new Color(0.5f, 0.5f, 0.5f, 0.5f), string.Empty);
                        UIManager.SetProcessState(UIManager.eUIID.UI05LY0001_SHOPITEM, UIManager.eProcessState.ShopConsumbleHint, uiIndex);
                        UIManager.MakeUI(UIManager.eUIID.UI05LY0004_SOLD, uiIndex, true);
                        UIManager.SetPosition(UIManager.eUIID.UI05LY0004_SOLD, posX, -0.1f, 0f, uiIndex);
                        UIManager.SetProcessState(UIManager.eUIID.UI05LY0004_SOLD, UIManager.eProcessState.Non, uiIndex);
                        UIManager.SetStretchTex(UIManager.eUIID.UI05LY0004_SOLD, uiIndex, false);
                        UIManager.SetStretchPos(UIManager.eUIID.UI05LY0004_SOLD, uiIndex, false);
                    } else {
                        // A buyable item gets the same grey tint as the other branches; only the
                        // ShopConsumble process state sets it apart.
                        UIManager.SetColor(UIManager.eUIID.UI05LY0001_SHOPITEM, uiIndex, new Color(0.5f, 0.5f, 0.5f, 0.5f), string.Empty);
                        UIManager.SetProcessState(UIManager.eUIID.UI05LY0001_SHOPITEM, UIManager.eProcessState.ShopConsumble, uiIndex);
                    }
                }
                // The lock overlay is created for locked goods and explicitly deleted otherwise,
                // so an element left over from an earlier build of the list does not stay on an
                // item that is now unlocked.
                if (goodsId < 0 || goodsId >= 100) {
                    UIManager.MakeUI(UIManager.eUIID.UI05LY0000_LOCK, uiIndex, true);
                    UIManager.SetPosition(UIManager.eUIID.UI05LY0000_LOCK, posX, -0.1f, 0f, uiIndex);
                    UIManager.SetProcessState(UIManager.eUIID.UI05LY0000_LOCK, UIManager.eProcessState.Non, uiIndex);
                    UIManager.SetStretchTex(UIManager.eUIID.UI05LY0000_LOCK, uiIndex, false);
                    UIManager.SetStretchPos(UIManager.eUIID.UI05LY0000_LOCK, uiIndex, false);
                    UIManager.SetScale(UIManager.eUIID.UI05LY0000_LOCK, 0.75f, 0.75f, 0f, uiIndex);
                } else {
                    UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0000_LOCK, uiIndex);
                }
                // The NEW badge shows when bit 1 of the item's state is set and bit 2 is clear. It
                // is offset 0.1 right and drawn at z -4, and MoveShopGoodsList keeps that x offset
                // when it moves the badge.
                if ((SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[uiIndex - 100 - 1] & 1) != 0 && (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[uiIndex - 100 - 1] & 2) == 0) {
                    UIManager.MakeUI(UIManager.eUIID.UI06LY0005_NEW, uiIndex, true);
                    UIManager.SetPosition(UIManager.eUIID.UI06LY0005_NEW, posX + 0.1f, -0.05f, 0f, uiIndex);
                    UIManager.SetPositionZ(UIManager.eUIID.UI06LY0005_NEW, -4f, uiIndex);
                    UIManager.SetScale(UIManager.eUIID.UI06LY0005_NEW, 0.75f, 0.75f, 0f, uiIndex);
                    UIManager.SetProcessState(UIManager.eUIID.UI06LY0005_NEW, UIManager.eProcessState.Non, uiIndex);
                    UIManager.SetStretchTex(UIManager.eUIID.UI06LY0005_NEW, uiIndex, false);
                    UIManager.SetStretchPos(UIManager.eUIID.UI06LY0005_NEW, uiIndex, false);
                } else {
                    UIManager.DeleteUIObj(UIManager.eUIID.UI06LY0005_NEW, uiIndex);
                }
                UIManager.MakeUI(UIManager.eUIID.UI05LY0002_PRICE, uiIndex, true);
                UIManager.SetPosition(UIManager.eUIID.UI05LY0002_PRICE, posX, -0.1815f, 0f, uiIndex);
                UIManager.SetProcessState(UIManager.eUIID.UI05LY0002_PRICE, UIManager.eProcessState.Non, uiIndex);
                UIManager.SetStretchTex(UIManager.eUIID.UI05LY0002_PRICE, uiIndex, false);
                UIManager.SetStretchPos(UIManager.eUIID.UI05LY0002_PRICE, uiIndex, false);
                // The price comes from ConsumeItemMoney, given the item's m_Buy value. The money
                // ID stored with the same item info selects the currency shown.
                int price = SceneManager.ConsumeItemMoney(SceneManager.GetItemID(uiIndex - 100 - 1), SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[uiIndex - 100 - 1].m_Buy);
                UIManager.SetItemPrice(UIManager.eUIID.UI05LY0002_PRICE, uiIndex, price, SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[uiIndex - 100 - 1].m_Money_ID);
                // Both the goods index and the column advance only after something is drawn.
                goodsIndex++;
                posX += spacing;
            }
        }
    }

    /// <summary>
    /// Runs the scroll physics for the goods row, then moves the existing UI elements to match.
    /// </summary>
    public static void MoveShopGoodsList(float now) {
        // Each easing step is the remaining distance to the target divided by this value, with a
        // minimum step size. Example: offset -0.2, target -0.25, step = 0.05 / 16 = 0.003125.
        float convergenceDivisor = 16f;
        // Rebuilt exactly as in MakeShopGoodsList, so that both methods walk the same goods in the
        // same columns.
        int[] goods = new int[10];
        for (int i = 0; i < 10; i++) {
            for (int j = 0; j < 30; j++) {
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[j].m_ShopNumber == i + 101) {
                    for (int k = 0; k < SingletonMonoBehaviour<SceneManager>.Instance.m_ShopConsumableIndexMax; k++) {
                        if (SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[j].m_Item_ID == SceneManager.GetItemID(SingletonMonoBehaviour<SceneManager>.Instance.m_ShopConsumableGoods[k])) {
                            goods[i] = SingletonMonoBehaviour<SceneManager>.Instance.m_ShopConsumableGoods[k];
                            break;
                        }
                    }
                    break;
                }
            }
        }
        // Set when an end of the list has capped the offset or is easing it back. This suppresses
        // the wrap step below, so the start index cannot move past either end.
        bool isClamped = false;
        int startIndex = SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopGoodsIndex;
        // At the left end the offset may travel right by at most 0.125 and then eases back to 0. A
        // negative offset at rest eases to -0.25, so that the wrap step can move the list forward
        // by one.
        if (startIndex == 0) {
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_NowA == 0f) {
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX < 0f) {
                    // At this end the minimum step is 0.01, ten times the minimum used in the
                    // other branches.
                    float mppf = Mathf.Abs((SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX - -0.25f) / convergenceDivisor);
                    if (mppf < 0.01f) {
                        mppf = 0.01f;
                    }
                    MathManager.ConvergenceValue(ref SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX, -0.25f, mppf);
                }
            } else {
                SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX += SingletonMonoBehaviour<SceneManager>.Instance.m_NowA / 2f;
            }
            // Reaching the cap also zeroes the velocity, so the next call starts from rest.
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX > 0.125f) {
                SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX = 0.125f;
                SingletonMonoBehaviour<SceneManager>.Instance.m_NowA = 0f;
                isClamped = true;
            }
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX > 0f) {
                float mppf = Mathf.Abs(SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX / convergenceDivisor);
                if (mppf < 0.001f) {
                    mppf = 0.001f;
                }
                MathManager.ConvergenceValue(ref SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX, 0f, mppf);
                isClamped = true;
            }
        } else if (startIndex >= SingletonMonoBehaviour<SceneManager>.Instance.m_ShopConsumableIndexMax - 3) {
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_NowA == 0f) {
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX > 0f) {
                    float mppf = Mathf.Abs((SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX - 0.25f) / convergenceDivisor);
                    if (mppf < 0.001f) {
                        mppf = 0.001f;
                    }
                    MathManager.ConvergenceValue(ref SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX, 0.25f, mppf);
                }
            } else {
                SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX += SingletonMonoBehaviour<SceneManager>.Instance.m_NowA / 2f;
            }
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX < -0.125f) {
                SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX = -0.125f;
                SingletonMonoBehaviour<SceneManager>.Instance.m_NowA = 0f;
                isClamped = true;
            }
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX < 0f) {
                float mppf = Mathf.Abs(SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX / convergenceDivisor);
                if (mppf < 0.001f) {
                    mppf = 0.001f;
                }
                MathManager.ConvergenceValue(ref SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX, 0f, mppf);
                isClamped = true;
            }
        } else if (SingletonMonoBehaviour<SceneManager>.Instance.m_NowA == 0f) {
            if (Mathf.Abs(SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX) < 0.125f) {
                float mppf = Mathf.Abs(SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX / convergenceDivisor);
                if (mppf < 0.001f) {
                    mppf = 0.001f;
                }
                MathManager.ConvergenceValue(ref SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX, 0f, mppf);
            } else if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX < 0f) {
                float mppf = Mathf.Abs((SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX - -0.25f) / convergenceDivisor);
                if (mppf < 0.001f) {
                    mppf = 0.001f;
                }
                MathManager.ConvergenceValue(ref SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX, -0.25f, mppf);
            } else {
                float mppf = Mathf.Abs((SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX - 0.25f) / convergenceDivisor);
                if (mppf < 0.001f) {
                    mppf = 0.001f;
                }
                MathManager.ConvergenceValue(ref SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX, 0.25f, mppf);
            }
        } else {
            // While the list is moving, half the velocity is added to the offset on each call.
            SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX += SingletonMonoBehaviour<SceneManager>.Instance.m_NowA / 2f;
        }
        // When the offset has moved a full column, it is shifted back by 0.25 and the start index
        // moves by one, so the visible offset always stays within one column.
        if (!isClamped) {
            float threshold = 0.25f;
            float step = 0.25f;
            float accelStep = 0.05f;
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX <= -threshold) {
                // Repeats until the offset is above -0.25. For example, -0.55 becomes -0.3 and
                // then -0.05, advancing the index twice unless it reaches m_ShopConsumableIndexMax
                // - 3 first. At that limit the offset still wraps but the index stays put.
                while (true) {
                    SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX += step;
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopGoodsIndex < SingletonMonoBehaviour<SceneManager>.Instance.m_ShopConsumableIndexMax - 3) {
                        SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopGoodsIndex++;
                        SingletonMonoBehaviour<SceneManager>.Instance.m_NowA += accelStep;
                        // Each column crossed adds 0.05 to the velocity, which is capped at zero,
                        // so a leftward fling slows as it passes items.
                        if (SingletonMonoBehaviour<SceneManager>.Instance.m_NowA > 0f) {
                            SingletonMonoBehaviour<SceneManager>.Instance.m_NowA = 0f;
                        }
                    }
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX > -threshold) {
                        break;
                    }
                }
                // The shop item elements are deleted and rebuilt at the new index. This happens
                // only when the index is above zero after the wrap, even if it did not change.
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopGoodsIndex > 0) {
                    for (int l = 0; l < 10; l++) {
                        if (goods[l] == 0) {
                            continue;
                        }
                        UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0001_SHOPITEM, SceneManager.GetItemID(goods[l]) + 100);
                    }
                    SceneManager.MakeShopGoodsList();
                    startIndex = SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopGoodsIndex;
                }
            }
            // Mirror of the wrap above for a rightward offset: each 0.25 removed moves the index
            // back by one, down to 0.
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX >= threshold) {
                while (true) {
                    SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX += -step;
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopGoodsIndex > 0) {
                        SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopGoodsIndex--;
                        // Each column crossed takes 0.05 from a rightward velocity, which is
                        // floored at zero.
                        SingletonMonoBehaviour<SceneManager>.Instance.m_NowA -= accelStep;
                        if (SingletonMonoBehaviour<SceneManager>.Instance.m_NowA < 0f) {
                            SingletonMonoBehaviour<SceneManager>.Instance.m_NowA = 0f;
                        }
                    }
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX < threshold) {
                        break;
                    }
                }
                if (SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopGoodsIndex > 0) {
                    for (int l = 0; l < 10; l++) {
                        if (goods[l] == 0) {
                            continue;
                        }
                        UIManager.DeleteUIObj(UIManager.eUIID.UI05LY0001_SHOPITEM, SceneManager.GetItemID(goods[l]) + 100);
                    }
                    SceneManager.MakeShopGoodsList();
                    startIndex = SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopGoodsIndex;
                }
            }
        }
        // Reread because the wrap step may have changed the index. The column walk below depends
        // on the final index and offset.
        startIndex = SingletonMonoBehaviour<SceneManager>.Instance.m_ListStartShopGoodsIndex;
        float posX = -1f + SingletonMonoBehaviour<SceneManager>.Instance.m_ListShopGoodsPositionX;
        float spacing = 0.25f;
        int goodsIndex = startIndex - 3;
        if (goodsIndex < 0) {
            goodsIndex = 0;
        }
        // The same column walk as in MakeShopGoodsList. Here each element keeps its current y and
        // z and only x changes, so all elements of one goods entry move together.
        for (int m = 0; m < 10; m++) {
            if (startIndex + m < 3) {
                posX += spacing;
            } else if (goods[goodsIndex] == 0) {
                if (goodsIndex == 9) {
                    continue;
                }
                goodsIndex++;
            } else {
                int uiIndex = SceneManager.GetItemID(goods[goodsIndex]) + 100;
                int goodsId = goods[goodsIndex];
                // The element with this key has to exist already; this method never creates it.
                Vector3 pTrans = UIManager.GetPosition(UIManager.eUIID.UI05LY0001_SHOPITEM, uiIndex);
                UIManager.SetPosition(UIManager.eUIID.UI05LY0001_SHOPITEM, posX, pTrans.y, pTrans.z, uiIndex);
                pTrans = UIManager.GetPosition(UIManager.eUIID.UI05LY0000_LOCK, uiIndex);
                UIManager.SetPosition(UIManager.eUIID.UI05LY0000_LOCK, posX, pTrans.y, pTrans.z, uiIndex);
                pTrans = UIManager.GetPosition(UIManager.eUIID.UI06LY0005_NEW, uiIndex);
                UIManager.SetPosition(UIManager.eUIID.UI06LY0005_NEW, posX + 0.1f, pTrans.y, pTrans.z, uiIndex);
                pTrans = UIManager.GetPosition(UIManager.eUIID.UI05LY0002_PRICE, uiIndex);
                UIManager.SetPosition(UIManager.eUIID.UI05LY0002_PRICE, posX, pTrans.y, pTrans.z, uiIndex);
                pTrans = UIManager.GetPosition(UIManager.eUIID.UI05LY0004_SOLD, uiIndex);
                UIManager.SetPosition(UIManager.eUIID.UI05LY0004_SOLD, posX, pTrans.y, pTrans.z, uiIndex);
                posX += spacing;
                goodsIndex++;
            }
        }
    }

    /// <summary>
    /// Finds the first m_GalviroInfo index whose m_BookNumber matches, searching up to
    /// m_GalviroMax. It returns 0 when nothing matches, which cannot be told apart from a match at
    /// index 0.
    /// </summary>
    private static int GetCharIdFromBookNumber(int book_number) {
        for (int i = 0; i < SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroMax; i++) {
            if (SingletonMonoBehaviour<SceneManager>.Instance.m_GalviroInfo[i].m_BookNumber == book_number) {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the 1-based index of the first item, among the first exist_item_num, whose state has
    /// bit 4 set and bit 8 clear; 0 means none. Bit 8 is the flag DispItemUnlock sets on
    /// item_state[item_no].
    /// </summary>
    private static int CheckDispItemUnlock() {
        for (int i = 0; i < SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.exist_item_num; i++) {
            if ((SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[i] & 4) != 0 && (SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[i] & 8) == 0) {
                return i + 1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Fetches entry item_no of message group M017_00. DispItemUnlock places it in the body text
    /// between blank lines.
    /// </summary>
    private static string GetItemImg(int item_no) {
        return SceneManager.GetMessage(StringManager.eMesID.M017_00, item_no);
    }

    /// <summary>
    /// Maps an item number to a message ID through a 30-entry table, and an item_no outside 0 to 29
    /// throws. Items 0 to 2, 3 to 11 and 12 to 20 share one message each.
    /// </summary>
    private static string GetItemDescriptionName(int item_no) {
        int[] messageIds = new int[]{
            79,
            79,
            79,
            80,
            80,
            80,
            80,
            80,
            80,
            80,
            80,
            80,
            81,
            81,
            81,
            81,
            81,
            81,
            81,
            81,
            81,
            82,
            83,
            0,
            0,
            0,
            84,
            85,
            86,
            87
        };
        return SceneManager.GetMessage((StringManager.eMesID)messageIds[item_no], 0);
    }

    /// <summary>
    /// Shows the review prompt: a text from M012_00 laid out from that message's own position,
    /// scale, anchor and colour data, plus a window in the Review state. The window shows the page
    /// and the yes and no buttons and hides the ok button.
    /// </summary>
    private static void DispReview() {
        StringManager.eMesID eMesID = StringManager.eMesID.M000_00;
        TextManager.MakeText("REVIEW_INFO", SceneManager.GetMessage(StringManager.eMesID.M012_00, 0), SceneManager.eFont.FT01, true);
        eMesID = StringManager.eMesID.M012_00;
        TextManager.SetPosition("REVIEW_INFO", SceneManager.GetMessageItem(eMesID, 0).m_PosX, SceneManager.GetMessageItem(eMesID, 0).m_PosY, -200f);
        // The 180-degree Y rotation and z of -200 are the same for every text built in this file.
        TextManager.SetRotation("REVIEW_INFO", 0f, 180f, 0f);
        TextManager.SetScale("REVIEW_INFO", SceneManager.GetMessageItem(eMesID, 0).m_SclX, SceneManager.GetMessageItem(eMesID, 0).m_SclY, 0f);
        TextManager.SetTextAnchor("REVIEW_INFO", SceneManager.GetMessageItem(eMesID, 0).m_Anchor);
        TextManager.SetColor("REVIEW_INFO", SceneManager.GetMessageItem(eMesID, 0).m_ColR, SceneManager.GetMessageItem(eMesID, 0).m_ColG, SceneManager.GetMessageItem(eMesID, 0).m_ColB, 1f);
        UIManager.MakeUI(UIManager.eUIID.UI00LY0004_WINDOW, 0, true);
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0004_WINDOW, UIManager.eProcessState.Review, 0);
        UIManager.SetStretchTex(UIManager.eUIID.UI00LY0004_WINDOW, 0, false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "page", true);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", true);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", true);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", false);
    }

    /// <summary>
    /// Shows an item-unlock notice with only an ok button. It marks the item as shown, and when
    /// is_shop is set it updates the shop UI states.
    /// </summary>
    private static void DispItemUnlock(int item_no, UIManager.eProcessState process_state, bool is_shop = false) {
        UIManager.MakeUI(UIManager.eUIID.UI00LY0004_WINDOW, 0, true);
        UIManager.SetProcessState(UIManager.eUIID.UI00LY0004_WINDOW, process_state, 0);
        UIManager.SetStretchTex(UIManager.eUIID.UI00LY0004_WINDOW, 0, false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "page", true);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_no", false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_yes", false);
        UIManager.SetDisp(UIManager.eUIID.UI00LY0004_WINDOW, 0, "btn_ok", true);
        StringManager.eMesID eMesID = StringManager.eMesID.M000_00;
        TextManager.MakeText("UNLOCK_INFO_A", SceneManager.GetMessage(StringManager.eMesID.M016_00, 0), SceneManager.eFont.FT01, true);
        eMesID = StringManager.eMesID.M016_00;
        TextManager.SetPosition("UNLOCK_INFO_A", SceneManager.GetMessageItem(eMesID, 0).m_PosX, SceneManager.GetMessageItem(eMesID, 0).m_PosY, -200f);
        TextManager.SetRotation("UNLOCK_INFO_A", 0f, 180f, 0f);
        TextManager.SetScale("UNLOCK_INFO_A", SceneManager.GetMessageItem(eMesID, 0).m_SclX, SceneManager.GetMessageItem(eMesID, 0).m_SclY, 0f);
        TextManager.SetTextAnchor("UNLOCK_INFO_A", SceneManager.GetMessageItem(eMesID, 0).m_Anchor);
        TextManager.SetColor("UNLOCK_INFO_A", SceneManager.GetMessageItem(eMesID, 0).m_ColR, SceneManager.GetMessageItem(eMesID, 0).m_ColG, SceneManager.GetMessageItem(eMesID, 0).m_ColB, 1f);
        TextManager.SetStretchPos("UNLOCK_INFO_A", false);
        // The body joins a header and footer from M016_01 around the item's name from M040_00,
        // then adds the M017_00 text and the description, each separated by a blank line.
        string text = null;
        text = SceneManager.GetMessage(StringManager.eMesID.M016_01, 0);
        text += SceneManager.GetMessage(StringManager.eMesID.M040_00, item_no);
        text += SceneManager.GetMessage(StringManager.eMesID.M016_01, 1);
        text += "\n";
        text += "\n";
        text += SceneManager.GetItemImg(item_no);
        text += "\n";
        text += "\n";
        text += SceneManager.GetItemDescriptionName(item_no);
        text += "\n";
        text += "\n";
        // The last part of M016_01 is added only outside the shop.
        if (!is_shop) {
            text += SceneManager.GetMessage(StringManager.eMesID.M016_01, 2);
        }
        TextManager.MakeText("UNLOCK_INFO_B", text, SceneManager.eFont.FT01, true);
        // The body is laid out with the M016_01 layout data, not the M016_00 data used for the
        // header.
        eMesID = StringManager.eMesID.M016_01;
        TextManager.SetPosition("UNLOCK_INFO_B", SceneManager.GetMessageItem(eMesID, 0).m_PosX, SceneManager.GetMessageItem(eMesID, 0).m_PosY, -200f);
        TextManager.SetRotation("UNLOCK_INFO_B", 0f, 180f, 0f);
        TextManager.SetScale("UNLOCK_INFO_B", SceneManager.GetMessageItem(eMesID, 0).m_SclX, SceneManager.GetMessageItem(eMesID, 0).m_SclY, 0f);
        TextManager.SetTextAnchor("UNLOCK_INFO_B", SceneManager.GetMessageItem(eMesID, 0).m_Anchor);
        TextManager.SetColor("UNLOCK_INFO_B", SceneManager.GetMessageItem(eMesID, 0).m_ColR, SceneManager.GetMessageItem(eMesID, 0).m_ColG, SceneManager.GetMessageItem(eMesID, 0).m_ColB, 1f);
        TextManager.SetStretchPos("UNLOCK_INFO_B", false);
        // Setting bit 8 keeps CheckDispItemUnlock from reporting this state entry again.
        SingletonMonoBehaviour<SceneManager>.Instance.m_SaveData.item_state[item_no] |= 8;
        // In the shop, the four main buttons are set to Non, and then PushProcessState is called
        // for every listed shop item.
        if (is_shop) {
            UIManager.SetProcessState(UIManager.eUIID.UI01LY0000_BTNSHOP, UIManager.eProcessState.Non, 0);
            UIManager.SetProcessState(UIManager.eUIID.UI01LY0001_BTNFARM, UIManager.eProcessState.Non, 0);
            UIManager.SetProcessState(UIManager.eUIID.UI01LY0002_BTNBOOK, UIManager.eProcessState.Non, 0);
            UIManager.SetProcessState(UIManager.eUIID.UI01LY0003_BTNTUTORIAL, UIManager.eProcessState.Non, 0);
            // Bonsai goods cover shop numbers 1 to 21 and are keyed by their bare item ID.
            for (int i = 0; i < 21; i++) {
                for (int j = 0; j < 30; j++) {
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[j].m_ShopNumber == i + 1) {
                        for (int k = 0; k < SingletonMonoBehaviour<SceneManager>.Instance.m_ShopBonsaiIndexMax; k++) {
                            if (SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[j].m_Item_ID == SceneManager.GetItemID(SingletonMonoBehaviour<SceneManager>.Instance.m_ShopBonsaiGoods[k])) {
                                UIManager.PushProcessState(UIManager.eUIID.UI05LY0001_SHOPITEM, SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[j].m_Item_ID);
                                break;
                            }
                        }
                        break;
                    }
                }
            }
            // Consumable goods cover shop numbers 101 to 110 and are keyed by item ID plus 100,
            // the same key MakeShopGoodsList gives their UI elements.
            for (int l = 0; l < 10; l++) {
                for (int m = 0; m < 30; m++) {
                    if (SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[m].m_ShopNumber == l + 101) {
                        for (int k = 0; k < SingletonMonoBehaviour<SceneManager>.Instance.m_ShopConsumableIndexMax; k++) {
                            if (SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[m].m_Item_ID == SceneManager.GetItemID(SingletonMonoBehaviour<SceneManager>.Instance.m_ShopConsumableGoods[k])) {
                                UIManager.PushProcessState(UIManager.eUIID.UI05LY0001_SHOPITEM, SingletonMonoBehaviour<SceneManager>.Instance.m_ItemInfo[m].m_Item_ID + 100);
                                break;
                            }
                        }
                        break;
                    }
                }
            }
        }
    }
}
