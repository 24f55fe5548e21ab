/*
 * Builds and refreshes the gum selection strip. Init creates the six item views once, refreshes
 * them, then scrolls the content so the equipped gum is in view. RefreshGumItems derives each
 * slot's pay type, affordability and ownership state from GameDataManager. It then applies the
 * equipped gum's skin to the player.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GumPanel : MonoBehaviour 
{
    public GameObject gumItemPrefab;
    public Transform gridRoot;
    public RectTransform contentRt;

    public List<GumItem> gumItems = new List<GumItem>();

    const int MAX_GUM_COUNT = 6;
    const int MAX_GUM_COUNT_ITEM_WIDTH = 550;

    public void Init()
    {
        // This guard makes repeated Init calls reuse the six views instead of adding more.
        if (gumItems.Count == 0)
        {
            for (int i = 0; i < MAX_GUM_COUNT; ++i)
            {
                GameObject gumItemObj = Instantiate(gumItemPrefab);
                gumItemObj.transform.SetParent(gridRoot);
                gumItemObj.transform.localScale = Vector3.one;

                gumItems.Add(gumItemObj.GetComponent<GumItem>());
            }
        }

        // item refresh
        RefreshGumItems();

        // Each item is 550 units wide, so equipped index 2 puts the content at x = -1100.
        float targetLocalPosX = -MAX_GUM_COUNT_ITEM_WIDTH * GameDataManager.gumEquipIndex;
        Debug.Log("************** / " + targetLocalPosX);
        contentRt.localPosition = new Vector3(targetLocalPosX, 0, 0);
    }

    public void RefreshGumItems()
    {
        MonoSingleton<UIManager>.Instance.RefreshGumIcon();

        for (int i = 0; i < gumItems.Count; ++i)
        {
            GumItemPayType buyType = GumItemPayType.Coin;

            // Slots 2, 3 and 4 are paid by watching an ad; all other slots cost coins.
            if(i >= 2 && i <= 4)
            {
                buyType = GumItemPayType.Ad;
            }

            // A coin slot is active only while the coin total covers its price; ad slots are
            // always active.
            if (buyType == GumItemPayType.Coin)
            {
                if (GameDataManager.coin >= SpecDataManager.getGumPrice(i))
                    GameDataManager.gumActiveArr[i] = 1;
                else
                    GameDataManager.gumActiveArr[i] = 0;
            }
            else
            {
                GameDataManager.gumActiveArr[i] = 1;
            }

            // Owned gums show Equip or Possess; unowned ones show Active or Inactive from the
            // gumActiveArr value set just above.
            if (GameDataManager.gumPossessArr[i] == 1)
            {
                if (GameDataManager.gumEquipIndex == i)
                {
                    gumItems[i].SetGumItem(GumItemState.Equip, this, i, buyType);
                }
                else
                {
                    gumItems[i].SetGumItem(GumItemState.Possess, this, i, buyType);
                }
            }
            else
            {
                if (GameDataManager.gumActiveArr[i] == 0)
                {
                    gumItems[i].SetGumItem(GumItemState.Inactive, this, i, buyType);
                }
                else
                {
                    gumItems[i].SetGumItem(GumItemState.Active, this, i, buyType);
                }
            }
        }

        MonoSingleton<GamePlayManager>.Instance.skeletonAnimationPlayer.skeleton.SetSkin(GameUtils.GetCurrentGumSkinName());
    }
}
