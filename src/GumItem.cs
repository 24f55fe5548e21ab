/*
 * Drives one row of the gum shop: SetGumItem stores the state, pay type, slot index and owning
 * panel, then redraws. Redrawing hides every panel and buy button and shows exactly one panel for
 * the state, with a coin price or remaining ad count for buyable states. Clicks and ad rewards
 * write possession, equip index and coins into GameDataManager, then ask the owning panel and
 * UIManager to refresh. The slot index selects the icon, name, price and both per-gum arrays, so
 * it must be in range for each.
 */
using UnityEngine;
using UnityEngine.UI;

public class GumItem : MonoBehaviour
{

    public GameObject                   activeObj;
    public GameObject                   inactiveObj;
    public GameObject                   possessObj;

    public Image                        activeImage;
    public Text                         activeNameText;
    public Text                         activePriceText;

    public Image                        inactiveImage;
    public Text                         inactiveNameText;
    public Text                         inactivePriceText;

    public Image                        possessImage;
    public Text                         possessNameText;
    public GameObject                   possessCheckObj;
    public Text                         possesseStateText;

    /// <summary>
    /// Both decide which panel and button RefreshGumItem shows; within this class they are set only
    /// by SetGumItem.
    /// </summary>
    public GumItemPayType               currentGumItemPayType;
    public GumItemState                 currentGumItemState;
    public int                          index;

    public GumPanel                     parent;


    public GameObject activeButtonCoin;
    public GameObject activeButtonAd;
    public Text activeAdCountText;

    public GameObject inactiveButtonCoin;
    public GameObject inactiveButtonAd;
    public Text inactiveAdCountText;

    /// <summary>
    /// Pay type defaults to coin. Fields are set before refreshing because the refresh reads them.
    /// </summary>
    public void SetGumItem(GumItemState state, GumPanel parent, int index, GumItemPayType payType = GumItemPayType.Coin)
    {
        this.parent = parent;
        this.index = index;
        currentGumItemState = state;
        currentGumItemPayType = payType;

        RefreshGumItem();
    }

    void RefreshGumItem()
    {
        // Hides everything first so only the branch below shows; possessCheckObj is not reset
        // here, which is why both possess states set it explicitly.
        TurnOffAllObj();

        // Indexed before the switch, so index must be valid for the ad array even in possess
        // states.
        int remainAdCount = GameDataManager.gumAdRemainCountArr[index];

        switch(currentGumItemState)
        {
            case GumItemState.Active:
                activeObj.SetActive(true);

                activeImage.sprite = MonoSingleton<SpriteManager>.Instance.gumIconSpr[index];
                activeNameText.text = SpecDataManager.GetGumName(index);

                // A pay type other than Coin or Ad leaves the panel without a buy button.
                if (currentGumItemPayType == GumItemPayType.Coin)
                {
                    activeButtonCoin.SetActive(true);
                    activePriceText.text = SpecDataManager.getGumPrice(index).ToString();
                }
                else if (currentGumItemPayType == GumItemPayType.Ad)
                {
                    activeButtonAd.SetActive(true);
                    activeAdCountText.text = remainAdCount.ToString();
                }
                break;
            case GumItemState.Inactive:
                inactiveObj.SetActive(true);

                inactiveImage.sprite = MonoSingleton<SpriteManager>.Instance.gumIconSpr[index];
                inactiveNameText.text = SpecDataManager.GetGumName(index);

                if (currentGumItemPayType == GumItemPayType.Coin)
                {
                    inactiveButtonCoin.SetActive(true);
                    inactivePriceText.text = SpecDataManager.getGumPrice(index).ToString();

                }
                else if (currentGumItemPayType == GumItemPayType.Ad)
                {
                    inactiveButtonAd.SetActive(true);
                    inactiveAdCountText.text = remainAdCount.ToString();
                }
                break;
            case GumItemState.Possess:
                possessObj.SetActive(true);
                possessCheckObj.SetActive(false);

                possessImage.sprite = MonoSingleton<SpriteManager>.Instance.gumIconSpr[index];
                possessNameText.text = SpecDataManager.GetGumName(index);
                possesseStateText.text = "Possess";
                break;
            // Equip reuses the possess panel and differs only by the check mark and label.
            case GumItemState.Equip:
                possessObj.SetActive(true);
                possessCheckObj.SetActive(true);

                possessImage.sprite = MonoSingleton<SpriteManager>.Instance.gumIconSpr[index];
                possessNameText.text = SpecDataManager.GetGumName(index);
                possesseStateText.text = "Equip";
                break;
        }
    }

    void TurnOffAllObj()
    {
        activeObj.SetActive(false);
        inactiveObj.SetActive(false);
        possessObj.SetActive(false);

        activeButtonCoin.SetActive(false);
        activeButtonAd.SetActive(false);

        inactiveButtonCoin.SetActive(false);
        inactiveButtonAd.SetActive(false);
    }

    /// <summary>
    /// Only Possess items and coin-priced Active items react; Inactive, Equip and ad-priced Active
    /// items do nothing here.
    /// </summary>
    public void OnClick()
    {
        Debug.Log("GumItem ");

        if (currentGumItemState == GumItemState.Possess)
        {
            // The change event fires only when the equip index really changes, before it is
            // overwritten, and sends both indices one-based.
            if (GameDataManager.gumEquipIndex != index)
            {
                MonoSingleton<AppEventManager>.Instance.SendAppEventGumChanged(GameDataManager.gumEquipIndex + 1, index + 1);
            }

            GameDataManager.gumEquipIndex = index;

            parent.RefreshGumItems();
            MonoSingleton<UIManager>.Instance.RefreshUpgradeButtons();
        }
        else
        {
            if (currentGumItemState == GumItemState.Active)
            {
                if (currentGumItemPayType == GumItemPayType.Coin)
                {
                    int price = SpecDataManager.getGumPrice(index);
                    // With too few coins nothing changes and no refresh runs.
                    if (GameDataManager.coin >= price)
                    {
                        // Deducts the price, marks the gum possessed and equips it in one step.
                        GameDataManager.coin -= price;

                        GameDataManager.gumPossessArr[index] = 1;

                        if (GameDataManager.gumEquipIndex != index)
                        {
                            MonoSingleton<AppEventManager>.Instance.SendAppEventGumChanged(GameDataManager.gumEquipIndex + 1, index + 1);
                        }

                        GameDataManager.gumEquipIndex = index;
                        

                        parent.RefreshGumItems();
                        MonoSingleton<UIManager>.Instance.RefreshUpgradeButtons();
                    }
                }
            }
        }
    }

    public void OnClickAd()
    {
        Debug.Log("GumItem / OnClickAd");
        // Rewards go through OnRewardAd rather than changing data here.
        MonoSingleton<AdManager>.Instance.ShowRewardAVIAd(AdRewardType.GumShop, OnRewardAd);
    }

    /// <summary>
    /// Each reward lowers the remaining count by one; when it reaches 0 or less the gum is owned
    /// and equipped. For example, a count of 3 needs three rewards.
    /// </summary>
    void OnRewardAd()
    {
        GameDataManager.gumAdRemainCountArr[index]--;

        if (GameDataManager.gumAdRemainCountArr[index] <= 0)
        {
            GameDataManager.gumPossessArr[index] = 1;

            if (GameDataManager.gumEquipIndex != index)
            {
                MonoSingleton<AppEventManager>.Instance.SendAppEventGumChanged(GameDataManager.gumEquipIndex + 1, index + 1);
            }

            GameDataManager.gumEquipIndex = index;
        }

        // Refreshes even before unlock so the shown ad count drops.
        parent.RefreshGumItems();
        MonoSingleton<UIManager>.Instance.RefreshUpgradeButtons();
    }
}
