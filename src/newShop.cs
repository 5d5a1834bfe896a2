/*
 * Runs a tabbed, snap-scrolled shop panel. Real-money products (double gold, three one-time packs
 * and three diamond packs) start with ValvirelPurchase.instance.Pay and are granted later, either
 * through PurchaseSuccessful or through the restore actions that Start registers. Tower slots,
 * skills and gold packs are bought on the spot with gold or diamonds held in the shared
 * DataController user data. Every grant changes that user data and then refreshes the affected
 * buttons, plus the resource display through _UpdateResource. ShowShop records which menu scene to
 * return to, and BackButtonClick reopens that scene and then clears the record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using EVROVIA.TD;
using DG.Tweening;
using Random = UnityEngine.Random;

public class newShop : MonoBehaviour
{
    public GameObject ShopPanel;
    /// <summary>
    /// Indexed by tab ID, the same ID that TabButtonClick and UpdateCurrentIDTab take; the entry at
    /// CurrentID shows ChosenButtonSprite.
    /// </summary>
    public Image[] Tabs;
    public Sprite normalButtonSprite;
    public Sprite ChosenButtonSprite;
    public Sprite notBuyButtonSprite;
    public Sprite boughtButtonSprite;
    [Header("Legendary")]
    public NewUpgradeData RailGunButton;
    [Header("X2 Gold")]
    public Button DoubleGoldButton;
    public TextMeshProUGUI DoubleGoldButtonText;
    [Header("Tower Slot")]
    public TextMeshProUGUI SkillOwnedText;
    public TextMeshProUGUI TowerSlotOwnedText;
    public Button TowerSlotButton;
    public TextMeshProUGUI TowerSlotButtonText;
    [Header("Packs")]
    public Button[] PackButtons;
    public TextMeshProUGUI[] PackButtonTexts;


    public ScrollRect _scrollRect;
    public HorizontalScrollSnap SnapController;
    /// <summary>
    /// Index of the highlighted tab in Tabs; it starts at 0.
    /// </summary>
    private int CurrentID;

    /// <summary>
    /// Number of snap pages in each tab, in tab order. InitData passes it to SnapController.Init,
    /// and TabButtonClick sums the entries before a tab to find that tab's first page.
    /// </summary>
    private int[] numberPerIndex = {4,2,4,4,5};
    private string owned = "OWNED: ";

    public static newShop instance;
    const string DoubleGoldKey = "double_gold";
    const string Pack_1_Key = "starter_pack";
    const string Pack_2_Key = "expert_pack";
    const string Pack_3_Key = "ultimate_pack";

    const string Diamond_1_Key = "gem_pack1";
    const string Diamond_2_Key = "gem_pack2";
    const string Diamond_3_Key = "gem_pack3";
    
    /// <summary>
    /// Scene that BackButtonClick reopens. BackButtonClick resets it to none after use.
    /// </summary>
    private DataController.MenuScene PreviousScene;

    /// <summary>
    /// True only while Show selects tab 0 itself, so that selection plays no click sound.
    /// </summary>
    private bool isDefaultTabShow;
    protected void Awake()
    {
        // The static instance points to the most recently awakened shop.
        instance = this;
    }

    public GameObject ImageDoubleGold;
    public GameObject TextInfoDoubleGold;    
    public GameObject ImageTurretSlot;
    public GameObject TextInfoTurretSlot;        
    public GameObject ImageOverLoad;
    public GameObject TextInfoOverLoad;
    
    public GameObject[] ImagePacks;
    public GameObject[] InfoPacks;

    /// <summary>
    /// TextMeshPro rich-text sprite tag, appended after tower-slot prices.
    /// </summary>
    string goldIcon = "<sprite=4>";
    private string maxSlotText = "MAXIMUM SLOT";

    protected void Start()
    {
        Singleton<ServicesManager>.Instance.Init();
        // Maps product keys to grant methods for restored purchases, and each action ignores a
        // false result. The diamond-pack keys are not in this map.
        Dictionary<string, System.Action<bool>> myDicPurchase = new Dictionary<string, System.Action<bool>>();
        myDicPurchase.Add(DoubleGoldKey, (bool success) => {if (success) { ActiveDoubleGold();} });
        myDicPurchase.Add(Pack_1_Key, (bool success) => {if (success) { ActivePack1();} });
        myDicPurchase.Add(Pack_2_Key, (bool success) => {if (success) { ActivePack2();} });
        myDicPurchase.Add(Pack_3_Key, (bool success) => {if (success) { ActivePack3();} });
        Singleton<ServicesManager>.Instance.SetRestorePurchaseActions(myDicPurchase);
        // The panel stays hidden until one of the Show methods runs.
        ShopPanel.SetActive(false);

        PrintHelper.instance.HideByName("New UI/Canvas W/Panel Setting/Image/Restore");
        PrintHelper.instance.HideByName("New UI/Canvas W/Panel Setting/Image/Tut");

        // Registers the success and failure callbacks below for purchases started with Pay.
        ValvirelHelper.instance.InitSdk2(PurchaseSuccessful, PurchaseFailed);
        PrintHelper.instance.HideByName("New UI/Canvas W/Panel Gift/Button X2");

        // The grant methods read user data through this field, which InitData also reassigns on
        // every show.
        _DataController = DataController.Instance();
    }

    public void LateUpdate()
    {
        // Repeats the hide from Start after every frame's updates, so the object stays hidden even
        // if it is reactivated during the frame.
        PrintHelper.instance.HideByName("New UI/Canvas W/Panel Gift/Button X2");
    }

    /// <summary>
    /// Compares productId with each key in turn, and an unknown id does nothing. Double gold and
    /// the three packs are guarded by bought flags, so a repeated success for them grants nothing
    /// new. The diamond packs have no flag and grant on every call.
    /// </summary>
    public void PurchaseSuccessful(string productId)
    {
        if(productId == DoubleGoldKey)
        {
            ActiveDoubleGold();
        }
        if(productId == Pack_1_Key)
        {
            ActivePack1();
        }
        if(productId == Pack_2_Key)
        {
            ActivePack2();
        }
        if(productId == Pack_3_Key)
        {
            ActivePack3();
        }
        if(productId == Diamond_1_Key)
        {
            ActiveDiamondPack1();
        }
        if(productId == Diamond_2_Key)
        {
            ActiveDiamondPack2();
        }
        if(productId == Diamond_3_Key)
        {
            ActiveDiamondPack3();
        }
    }

    /// <summary>
    /// A failed purchase leaves user data and the panel unchanged.
    /// </summary>
    public void PurchaseFailed(string productId)
    {
        
    }

    /// <summary>
    /// Fills the localized price labels. A pack's label is written only while that pack is
    /// unbought, so the "Purchased" text from UpdatePackButtonData stays. ShowShop calls InitData
    /// first, which blanks unbought pack labels, and then calls this method to put the prices in.
    /// </summary>
    public void changeShopPrice(){
        PrintHelper.instance.HideByName("New UI/Canvas W/Panel Gift/Button X2");
        PrintHelper.instance.FindAllUI();
        PrintHelper.instance.changeText("New UI/Canvas W/Panel Shop/Khung/Scroll View/Viewport/Diamond 1/Button/TextMeshPro Text", ValvirelPurchase.instance.getI18nPrice(Diamond_1_Key));
        PrintHelper.instance.changeText("New UI/Canvas W/Panel Shop/Khung/Scroll View/Viewport/Diamond 2/Button/TextMeshPro Text", ValvirelPurchase.instance.getI18nPrice(Diamond_2_Key));
        PrintHelper.instance.changeText("New UI/Canvas W/Panel Shop/Khung/Scroll View/Viewport/Diamond 3/Button/TextMeshPro Text", ValvirelPurchase.instance.getI18nPrice(Diamond_3_Key));
        
        if(!_DataController._UserData.isBoughtPack1)
        PackButtonTexts[0].text = ValvirelPurchase.instance.getI18nPrice(Pack_1_Key);
        if(!_DataController._UserData.isBoughtPack2)
        PackButtonTexts[1].text = ValvirelPurchase.instance.getI18nPrice(Pack_2_Key);
        if(!_DataController._UserData.isBoughtPack3)
        PackButtonTexts[2].text = ValvirelPurchase.instance.getI18nPrice(Pack_3_Key);
    }

    /// <summary>
    /// Opens on tab 0 with no click sound, then clears the flag so later tab clicks play their
    /// sound.
    /// </summary>
    public void Show()
    {
        ShowShop();
        isDefaultTabShow = true;
        TabButtonClick(0);
        isDefaultTabShow = false;

    }

    public void ShowGoldTab()
    {
        ShowShop();
        // Tab 3 starts at page 4+2+4 = 10.
        TabButtonClick(3);
    }

    public void ShowDiamondTab()
    {
        ShowShop();
        // Tab 4 starts at page 4+2+4+4 = 14.
        TabButtonClick(4);
    }
    
    private void ShowShop()
    {
        // Records the return scene only when the shop is not already current and the saved scene
        // is neither mapSelect nor confirm. Once one of those two is saved, it stays saved across
        // reopenings until BackButtonClick clears it.
        if(DataController.Instance().CurrentMenuScene != DataController.MenuScene.shop
        && PreviousScene != DataController.MenuScene.mapSelect
        && PreviousScene != DataController.MenuScene.confirm
        )
        {
            PreviousScene = DataController.Instance().CurrentMenuScene;
            DataController.Instance().CurrentMenuScene = DataController.MenuScene.shop;
        }
        InitData();
        changeShopPrice();
    }

    DataController _DataController;
    /// <summary>
    /// Moves the panel to its parent's origin, activates it, rebuilds the snap pages and refreshes
    /// every label from user data before asking ValvirelPurchase to check orders.
    /// </summary>
    private void InitData(){
        _DataController = DataController.Instance();
        ShopPanel.transform.localPosition = Vector3.zero;
        ShopPanel.SetActive(true);
        SnapController.Init(numberPerIndex);
        
        // Set directly here because UpdateCurrentIDTab only swaps sprites when the tab ID changes.
        Tabs[CurrentID].sprite = ChosenButtonSprite;
        
        UpdateSkillCountData();
        UpdateTowerSlotData();
        UpdateStatusDoubleGold();
        UpdatePackButtonData1();
        UpdatePackButtonData2();
        UpdatePackButtonData3();
        
        ValvirelPurchase.instance.checkOrders();
    }

    /// <summary>
    /// Once double gold is owned, the button is disabled and shows "Purchased" instead of a price.
    /// </summary>
    private void UpdateStatusDoubleGold(){
        if(_DataController._UserData.isDoubleGold == true)
        {
            DoubleGoldButton.interactable = false;
            DoubleGoldButton.image.sprite = boughtButtonSprite;
            DoubleGoldButtonText.text = "Purchased";
        }
        else
        {
            DoubleGoldButton.interactable = true;
            DoubleGoldButton.image.sprite = notBuyButtonSprite;
            DoubleGoldButtonText.text = ValvirelPurchase.instance.getI18nPrice(DoubleGoldKey);
        }       
    }

    private void UpdateSkillCountData()
    {
        SkillOwnedText.text = owned + _DataController._UserData.SkillCount.ToString();
    }

    private void UpdateTowerSlotData()
    {
        // Six is the slot cap. A larger stored count, for example 7 after pack 3 adds two slots to
        // 5, is written back to user data as 6 here.
        int maxSlot = 6;

        if(_DataController._UserData.SlotTowerCount >= maxSlot)
        {
            _DataController._UserData.SlotTowerCount = maxSlot;
            
            TowerSlotButton.interactable = false;
            
            TowerSlotButtonText.text = maxSlotText;
        }
        else
        {
            TowerSlotButton.interactable = true;
            
            // The price depends on the current count; see getPriceForTowerSlot.
            TowerSlotButtonText.text = getPriceForTowerSlot().ToString() + goldIcon;   
        }

        TowerSlotOwnedText.text = owned + _DataController._UserData.SlotTowerCount.ToString();
    }

    private void UpdatePackButtonData1()
    {
        if(_DataController._UserData.isBoughtPack1)
        {
            PackButtons[0].interactable = false;
            PackButtonTexts[0].text = "Purchased";
            PackButtons[0].image.sprite = boughtButtonSprite;
        }
        else
        {
            PackButtons[0].interactable = true;
            PackButtons[0].image.sprite = notBuyButtonSprite; 
            // A blank placeholder, which changeShopPrice replaces with the localized price when
            // the shop opens.
            PackButtonTexts[0].text = " ";
        }
    }

    private void UpdatePackButtonData2()
    {
        if(_DataController._UserData.isBoughtPack2)
        {
            PackButtons[1].interactable = false;
            PackButtonTexts[1].text = "Purchased";
            PackButtons[1].image.sprite = boughtButtonSprite;
        }
        else
        {
            PackButtons[1].interactable = true;
            PackButtonTexts[1].text = " ";
            PackButtons[1].image.sprite = notBuyButtonSprite; 
        }
    }

    private void UpdatePackButtonData3()
    {
        if(_DataController._UserData.isBoughtPack3)
        {
            PackButtons[2].interactable = false;
            PackButtonTexts[2].text = "Purchased";
            PackButtons[2].image.sprite = boughtButtonSprite;
        }
        else
        {
            PackButtons[2].interactable = true;
            PackButtonTexts[2].text = " ";
            PackButtons[2].image.sprite = notBuyButtonSprite; 
        }
    }

    public void Hide()
    {
        ShopPanel.SetActive(false);
    }

    /// <summary>
    /// Reopens the recorded scene. For any other recorded scene, including none, the shop only
    /// hides.
    /// </summary>
    public void BackButtonClick()
    {
        SoundManager.Instance.PlayCancelClick();
        if(PreviousScene == DataController.MenuScene.confirm)
        {
            newConfirm.instance.Show(-1, -1, -1);
        }
        else if(PreviousScene == DataController.MenuScene.mapSelect)
        {
            MapSelectController.instance.Show();
        }
        else if(PreviousScene == DataController.MenuScene.upgrade){
            newUpgrade.instance.Show();
        }
        // Clearing the record lets the next ShowShop record a new return scene.
        PreviousScene = DataController.MenuScene.none;
        Hide();
    }

    /// <summary>
    /// ID indexes both numberPerIndex and Tabs. For example, tab 2 jumps to page 4+2 = 6.
    /// </summary>
    public void TabButtonClick(int ID)
    {
        if(!isDefaultTabShow)
            SoundManager.Instance.PlayNormalClick();
        int startIndex = 0;
        for(int i = 0; i < ID; i++)
        {
            startIndex += numberPerIndex[i];
        }
        SnapController.JumpToIndex(startIndex, ID);
        UpdateCurrentIDTab(ID);
    }

    public void UpdateCurrentIDTab(int ID)
    {
        // Selecting the tab that is already highlighted changes nothing.
        if(ID != CurrentID)
        {
            Tabs[CurrentID].sprite = normalButtonSprite;
            Tabs[ID].sprite = ChosenButtonSprite;
            CurrentID = ID;
        }
    }

    /// <summary>
    /// Hides the shop, marks the upgrade screen as opened from the shop, shows it, and then presses
    /// RailGunButton.
    /// </summary>
    public void TowerLegendaryButtonClick(){
        SoundManager.Instance.PlayNormalClick();
        Hide();
        newUpgrade.instance.isGoFromShop = true;
        newUpgrade.instance.Show();
        RailGunButton.ButtonClick();
    }

    public void DoubleGoldButtonClick(){
        SoundManager.Instance.PlayNormalClick();
        // Only starts the payment; the grant happens later in ActiveDoubleGold through
        // PurchaseSuccessful or a restore.
        ValvirelPurchase.instance.Pay(DoubleGoldKey);
    }

    private void ActiveDoubleGold(){
        // The bought flag keeps a repeated success from refreshing the button and showing the
        // thank dialog again.
        if(_DataController._UserData.isDoubleGold == false){
            _DataController._UserData.isDoubleGold = true;
            UpdateStatusDoubleGold();
            _UpdateResource();
        }
    }

    /// <summary>
    /// Gold is checked before the cap, so at six slots with enough gold nothing happens and no
    /// warning appears. Example: with 5 slots and 30000 gold, the price is 25000, leaving 5000 gold
    /// and 6 slots, after which the button is disabled.
    /// </summary>
    public void TowerSlotButtonClick(){
        SoundManager.Instance.PlayNormalClick();
        int priceForTowerSlot = getPriceForTowerSlot();
        if(_DataController._UserData.GoldCount >= priceForTowerSlot)
        {
            if(_DataController._UserData.SlotTowerCount < 6)
            {
                _DataController._UserData.GoldCount -= priceForTowerSlot;
                _DataController._UserData.SlotTowerCount++;
                GoldTabController.instance.UpdateResource();
                UpdateTowerSlotData();
            }
        }
        else
        {
            // The warning shows the shortfall. For example, at 4 slots with 3000 gold it shows
            // 5000 - 3000 = 2000.
            int lackGold = priceForTowerSlot - DataController.Instance()._UserData.GoldCount;
            WarningController.instance.ShowWarningGold(lackGold);
        }
    }

    /// <summary>
    /// Only counts of 4 and 5 have a price. Any other count returns 0, so a slot below 4 costs
    /// nothing.
    /// </summary>
    private int getPriceForTowerSlot(){
        if(_DataController._UserData.SlotTowerCount == 4) return 5000;
        else if(_DataController._UserData.SlotTowerCount == 5) return 25000;
        else return 0;
    }

    /// <summary>
    /// A skill costs 5 diamonds. With 3 diamonds, the warning reports a shortfall of 2.
    /// </summary>
    public void SkillButtonClick(){
        SoundManager.Instance.PlayNormalClick();
        int priceForSkill = 5;
        if(_DataController._UserData.DiamondCount >= priceForSkill)
        {
            _DataController._UserData.DiamondCount -= priceForSkill;
            _DataController._UserData.SkillCount++;
            GoldTabController.instance.UpdateResource();
            UpdateSkillCountData();
        }
        else
        {
            int lackDiamond = priceForSkill - _DataController._UserData.DiamondCount;
            WarningController.instance.ShowWarningDiamond(lackDiamond);
        }
    }

    public void PackButtonClick(int index)
    {
        SoundManager.Instance.PlayNormalClick();

        // Indexes 0 to 2 map to the three pack keys; any other index starts no payment.
        switch(index)
        {
            case 0 : 
                ValvirelPurchase.instance.Pay(Pack_1_Key);
                break;
            case 1 : 
            ValvirelPurchase.instance.Pay(Pack_2_Key);
                break;
            case 2 : 
                ValvirelPurchase.instance.Pay(Pack_3_Key);
                break;
        }
    }
    
    /// <summary>
    /// One-time grant: tower 20, 5000 gold, 50 diamonds and one slot. UpdateTowerSlotData then
    /// clamps the slot count to 6.
    /// </summary>
    public void ActivePack1()
    {
        if(_DataController._UserData.isBoughtPack1 == false)
        {
            _DataController._UserData.isBoughtPack1 = true;
            _DataController.UnlockNewTower(20);
            _DataController._UserData.GoldCount += 5000;
            _DataController._UserData.DiamondCount += 50;
            _DataController._UserData.SlotTowerCount++;
            _UpdateResource();
            UpdateTowerSlotData();
            UpdatePackButtonData1();
        }
    }

    public void ActivePack2()
    {
        if(_DataController._UserData.isBoughtPack2 == false)
        {
            _DataController._UserData.isBoughtPack2 = true;
            _DataController.UnlockNewTower(20);
            _DataController._UserData.GoldCount += 15000;
            _DataController._UserData.DiamondCount += 200;
            _DataController._UserData.SlotTowerCount++;
            _UpdateResource();
            UpdateTowerSlotData();
            UpdatePackButtonData2();
        }
    }

    public void ActivePack3()
    {
        if(_DataController._UserData.isBoughtPack3 == false)
        {
            _DataController._UserData.isBoughtPack3 = true;
            _DataController.UnlockNewTower(20);
            _DataController._UserData.GoldCount += 100000;
            _DataController._UserData.DiamondCount += 1000;
            // This pack adds two slots, where the other two packs add one each.
            _DataController._UserData.SlotTowerCount += 2;
            _UpdateResource();
            UpdateTowerSlotData();
            UpdatePackButtonData3();
        }
    }

    /// <summary>
    /// Trades diamonds for gold in place. An index outside 0 to 2 costs 0 and gives 0, so it passes
    /// the check and only refreshes the display.
    /// </summary>
    public void GoldButtonClick(int index)
    {
        SoundManager.Instance.PlayNormalClick();
        int diamondPrice = getDiamondPriceForGoldPack(index);
        if(_DataController._UserData.DiamondCount >= diamondPrice)
        {
            _DataController._UserData.DiamondCount -= diamondPrice;
            _DataController._UserData.GoldCount += getGoldForGoldPack(index);
            GoldTabController.instance.UpdateResource();
        }
        else
        {
            int lackDiamond = diamondPrice - _DataController._UserData.DiamondCount;
            WarningController.instance.ShowWarningDiamond(lackDiamond);
        }
    }
    
    /// <summary>
    /// Diamond costs for gold packs 0, 1 and 2; the matching gold amounts are in
    /// getGoldForGoldPack.
    /// </summary>
    private int getDiamondPriceForGoldPack(int index){
        switch(index)
        {
            case 0 : 
                return 20;
            case 1: 
                return 40;
            case 2:
                return 60;
        }
        return 0;
    }
    
    private int getGoldForGoldPack(int index){
        switch(index)
        {
            case 0 : 
                return 2000;
            case 1: 
                return 4500;
            case 2:
                return 10000;
        }
        return 0;
    }

    /// <summary>
    /// Indexes 0 to 2 start the matching diamond-pack payment; any other index does nothing.
    /// </summary>
    public void DiamondButtonClick(int index){
        SoundManager.Instance.PlayNormalClick();
        switch(index)
        {
            case 0 : 
                ValvirelPurchase.instance.Pay(Diamond_1_Key);
                break;
            case 1: 
                ValvirelPurchase.instance.Pay(Diamond_2_Key);
                break;
            case 2:
                ValvirelPurchase.instance.Pay(Diamond_3_Key);
                break;
        }
    }
    
    /// <summary>
    /// Diamond packs have no bought flag, so every success notification adds diamonds again.
    /// </summary>
    private void ActiveDiamondPack1(){
        _DataController._UserData.DiamondCount += 50;
        _UpdateResource();
    }
    
    private void ActiveDiamondPack2(){
        _DataController._UserData.DiamondCount += 150;
        _UpdateResource();
    }
    
    private void ActiveDiamondPack3(){
        _DataController._UserData.DiamondCount += 250;
        _UpdateResource();
    }

    /// <summary>
    /// Both controllers are null-checked, so a grant can complete while either is absent. The thank
    /// dialog follows each grant that ends here.
    /// </summary>
    private void _UpdateResource(){
        if(GoldTabController.instance != null)
        {
            GoldTabController.instance.UpdateResource();
        }
        if(WarningController.instance != null)
        {
            WarningController.instance.ShowThankDialog();
        }
    }

    /// <summary>
    /// Swaps which of the two objects is active. The toggle sound receives the image's new active
    /// state.
    /// </summary>
    private void ToggleInfoButton(GameObject image, GameObject text){
        SoundManager.Instance.PlayToggle(!image.activeSelf);

        if(image.activeSelf == true)
        {
            image.SetActive(false);
            text.SetActive(true);
        }
        else
        {
            image.SetActive(true);
            text.SetActive(false);
        }
    }

    public void DoubleGoldInfo(){
        ToggleInfoButton(ImageDoubleGold, TextInfoDoubleGold);
    }

    public void TurretSlotInfo(){
        ToggleInfoButton(ImageTurretSlot, TextInfoTurretSlot);
    }

    /// <summary>
    /// Unlike the other info buttons, this one plays a click sound as well as the toggle sound.
    /// </summary>
    public void BigdaddyInfo(){
        SoundManager.Instance.PlayNormalClick();
        ToggleInfoButton(ImageOverLoad, TextInfoOverLoad);
    }
    
    public void PackInfo(int index){
        // ImagePacks and InfoPacks are parallel arrays, so index must be valid in both.
        TogglePackInfo(ImagePacks[index], InfoPacks[index]);
    }

    /// <summary>
    /// Uses the same swap as ToggleInfoButton, applied to a pack's image and info objects.
    /// </summary>
    private void TogglePackInfo(GameObject image, GameObject info){
        SoundManager.Instance.PlayToggle(!image.activeSelf);

        if(image.activeSelf == true)
        {
            image.SetActive(false);
            info.SetActive(true);
        }
        else
        {
            image.SetActive(true);
            info.SetActive(false);
        }
    }
}
