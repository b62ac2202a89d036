/*
 * Drives one tile in the store grid: it fetches an item's data through MobUIStoreManager and shows
 * it in a loading, online or offline state built from named child objects. SetData stores the id
 * and calls UpdateData, which shows local data first and then asks for the item; the callbacks set
 * isLoading and isOnline and call Display, which picks the matching Display method. Update watches
 * the base sprite's visibility and collapses the tile to its base and spinner while hidden. The
 * tile registers itself with a tutorial object on Awake and removes itself on OnDestroy.
 */
using MobUI.Manager;
using MobUI.Manager.Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tile state lives in three flags: isLoading, isOnline and isSelected. Display reads the first
/// two, and every Display method re-applies the third to the Selected child.
/// </summary>
public class StoreItemBehaviour : MonoBehaviour {
    private string id;

    private MobUIStoreItem storeItem;
    public MobUIStoreItem StoreItem {
        get { return storeItem; }
        set { storeItem = value; }
    }
    private UISprite baseSprite;
    private UIWidget boughtSprite;
    private UIWidget equippedSprite;
    /// <summary>
    /// Optional: assigned only when an "Image/Max" child exists.
    /// </summary>
    private UIWidget maxSprite;
    private UIWidget itemSprite;

    private StoreControlBehaviour storeControl;
    public StoreControlBehaviour StoreControl {
        get { return storeControl; }
        set { storeControl = value; }
    }
    private GameObject itemLevel;
    /// <summary>
    /// Width of one level slot, read once in Awake from the Element child's x scale.
    /// DisplayUpgradeLevel later rescales that child, so reading it again would give a wrong slot
    /// width.
    /// </summary>
    private float levelSlotWidth;
    /// <summary>
    /// Set to true by DisplayLevel when the player's RPG level is below the item's required level.
    /// Nothing in this class sets it back to false.
    /// </summary>
    private bool isLocked;

    private GameObject priceGO;
    private UISprite coinSprite;
    private UILabel priceLabel;
    private UILabel ammountLabel;
    private GameObject loading;
    private GameObject selectedGameObject;
    private bool isVisible;
    private bool isDestroyed;
    private bool isSelected;
    public bool Selected {
        get { return isSelected; }
        // The null check matters because Awake sets Selected before it finds selectedGameObject.
        set {
            isSelected = value;
            if (selectedGameObject != null) {
                selectedGameObject.active = value;
            }
        }
    }

    private bool isLoading;
    public bool IsLoading {
        get { return isLoading; }
        set { isLoading = value; }
    }

    private bool isOnline;
    public bool IsOnline {
        get { return isOnline; }
        set { isOnline = value; }
    }

    public bool IsLocked {
        get { return isLocked; }
        set { isLocked = value; }
    }

    /// <summary>
    /// Maps the item's Currency to an atlas sprite name; for example "bucks" gives "Store/money". A
    /// null item or any other currency gives an empty string.
    /// </summary>
    public string CoinSprite {
        get {
            if (storeItem != null) {
                switch (storeItem.Currency) {
                    case "gold":
                        return "General/coin";
                    case "bucks":
                        return "Store/money";
                    case "iap":
                        return "General/gold_mobacoin";
                    case "playscapecoins":
                        return "General/playscape_coin";
                }
            }
            return string.Empty;
        }
    }

    #region unity event functions
    /// <summary>
    /// Child lookups use fixed paths. "Image/Max" and "Ammount/Label" are optional; every other
    /// path must exist or a null reference follows.
    /// </summary>
    private void Awake() {
        isDestroyed = false;
        Selected = false;
        baseSprite = transform.Find("Base").GetComponent<UISprite>();
        loading = transform.Find("Loading").gameObject;
        selectedGameObject = transform.Find("Selected").gameObject;
        itemSprite = transform.Find("Image/Item").GetComponent<UIWidget>();
        boughtSprite = transform.Find("Image/Bought").GetComponent<UISprite>();
        equippedSprite = transform.Find("Image/Equipped").GetComponent<UISprite>();
        if (transform.Find("Image/Max") != null) {
            maxSprite = transform.Find("Image/Max").GetComponent<UISprite>();
        }
        itemLevel = transform.Find("Level").gameObject;
        // Must run before any DisplayUpgradeLevel call, while Element still has its original
        // scale.
        levelSlotWidth = itemLevel.transform.Find("Element").transform.localScale.x;
        priceGO = transform.Find("Price").gameObject;
        priceLabel = transform.Find("Price/Label").GetComponent<UILabel>();
        if (transform.Find("Ammount/Label")) {
            ammountLabel = transform.Find("Ammount/Label").GetComponent<UILabel>();
        }
        coinSprite = priceGO.transform.Find("Sprite").GetComponent<UISprite>();
        GameObject guiTutorialGO = GameObject.FindGameObjectWithTag("GUITutorial");
        if (guiTutorialGO != null) {  
            TutorialStoreBehaviour tutorial = guiTutorialGO.GetComponent<TutorialStoreBehaviour>();
            if (tutorial != null) {
                tutorial.AddItem(gameObject);
            }
        }
        isVisible = true;
    }

    /// <summary>
    /// Hands the tile to the store control, which is assigned from outside through StoreControl.
    /// </summary>
    public virtual void OnClick() {
        StoreControl.LoadItem(this);
    }

    /// <summary>
    /// Compares visibility with the previous frame, so the tile rebuilds only when the base
    /// sprite's visibleFlag changes, not every frame.
    /// </summary>
    void Update() { 
        bool wasVisible = isVisible;
        isVisible = baseSprite.visibleFlag != 0;
        if(wasVisible != isVisible) {
            // When the tile becomes visible again, the whole hierarchy is reactivated and then
            // trimmed back to the right state by Display.
            if(isVisible) { 
                gameObject.SetActiveRecursively(true);
                selectedGameObject.active = isSelected;
                Display();
            }
            else {
                // While hidden, only the root, the base sprite and the loading child stay active.
                gameObject.SetActiveRecursively(false);
                gameObject.active = true;
                baseSprite.gameObject.active = true;
                loading.active = true;
            }
        }
    }

    void OnDestroy() {
        // UpdateData's callbacks check this flag so that a reply arriving after destruction does
        // not touch destroyed objects.
        isDestroyed = true;
        GameObject guiTutorialGO = GameObject.FindGameObjectWithTag("GUITutorial");
        if (guiTutorialGO != null) {
            TutorialStoreBehaviour tutorial = guiTutorialGO.GetComponent<TutorialStoreBehaviour>();
            if (tutorial != null) {
                // Looks up the component a second time instead of using the tutorial variable; the
                // result is the same.
                guiTutorialGO.GetComponent<TutorialStoreBehaviour>().RemoveItem(gameObject);
            }
        }
    }
    #endregion

    /// <summary>
    /// Resets the tile to the same collapsed state that Update uses when hidden, then starts
    /// loading for the new id.
    /// </summary>
    public void SetData(string id) {
        this.id = id;
        gameObject.SetActiveRecursively(false);
        gameObject.active = true;
        baseSprite.gameObject.active = true;
        loading.active = true;
        selectedGameObject.active = isSelected;
        UpdateData();
    }

    /// <summary>
    /// Runs in two phases. The local copy from GetItemLocalData gives an immediate picture, then
    /// GetItem asks for the current item. A selected tile is handed to storeControl.LoadItem after
    /// each step, so the control sees each state.
    /// </summary>
    public void UpdateData() {
        IsLoading = true;
        IsOnline = false;

        DisplayLoading();
        if (Selected) {
            storeControl.LoadItem(this);
        }
        
        // Captured so the callbacks can test whether the GameObject still exists when they run.
        GameObject currentGO = gameObject;
        storeItem = MobUIStoreManager.Singleton.GetItemLocalData(id);

        DisplayLoading();
        if (Selected) {
            storeControl.LoadItem(this);
        }

        // On success the tile goes online. On error it keeps whatever item the callback passes and
        // shows the offline state; a selected tile is not reloaded in that case.
        MobUIStoreManager.Singleton.GetItem(id, (obj) => { 
            if (currentGO != null && !isDestroyed) {
                IsLoading = false;
                IsOnline = true;
                storeItem = obj;
                Display();
                if (Selected) {
                    storeControl.LoadItem(this);
                }
            }
        },
        (obj, error) => {
            if (currentGO != null && !isDestroyed) {
                IsLoading = false;
                IsOnline = false;
                storeItem = obj;
                Display();
            }
        });
    }

    /// <summary>
    /// Loading wins over online, and online wins over offline. After UpdateData starts, isLoading
    /// is true until one of the callbacks clears it.
    /// </summary>
    public void Display() {

        if (isLoading) {
            DisplayLoading();
        }
        else if (isOnline) {
            DisplayData();
        }
        else {
            DisplayOffline();
        }
    }

    /// <summary>
    /// Order matters here. DisplayCurrency turns the price on, and DisplayStatus runs last so that
    /// an owned item hides the price again.
    /// </summary>
    public virtual void DisplayData() {
        gameObject.SetActiveRecursively(true);
        if (transform.Find("Offline") != null) {
            transform.Find("Offline").gameObject.SetActiveRecursively(false);
        }
        loading.active = false;
        DisplayImage();

        DisplayLevel();

        // Cleared here and set again by DisplayStatus from the item's flags.
        boughtSprite.enabled = false;
        equippedSprite.enabled = false;

        DisplayCurrency();

        DisplayAmmount();

        DisplayUpgradeLevel();

        DisplaySale();

        selectedGameObject.active = isSelected;

        DisplayStatus();
    }

    /// <summary>
    /// Unlike DisplayLoading, this method expects an "Offline" child and does not check for it.
    /// </summary>
    public void DisplayOffline(){
        gameObject.SetActiveRecursively(true);
        loading.active = false;
        transform.Find("Offline").gameObject.SetActiveRecursively(true);

        if (transform.Find("Lock") != null) {
            transform.Find("Lock").gameObject.SetActiveRecursively(false);
        }

        if (transform.Find("Facebook") != null) {
            transform.Find("Facebook").gameObject.SetActiveRecursively(false);
        }

        if (transform.Find("GooglePlay") != null) {
            transform.Find("GooglePlay").gameObject.SetActiveRecursively(false);
        }

        if (transform.Find("Apple") != null) {
            transform.Find("Apple").gameObject.SetActiveRecursively(false);
        }

        if (transform.Find("Sale") != null) {
            transform.Find("Sale").gameObject.SetActiveRecursively(false);
        }

        if (transform.Find("Ammount") != null) {
            transform.Find("Ammount").gameObject.SetActiveRecursively(false);
        }

        // Hides the level bar, which DisplayUpgradeLevel may already have destroyed for
        // non-upgradable items.
        itemLevel.SetActiveRecursively(false);

        coinSprite.enabled = false;
        priceLabel.text = "offline".Localize();

        boughtSprite.enabled = false;
        equippedSprite.enabled = false;

        DisplayImage();

        selectedGameObject.active = isSelected;
    }

    /// <summary>
    /// Null checks cover children that other methods may have destroyed, such as the level bar or
    /// the Ammount child.
    /// </summary>
    public void DisplayLoading() { 
        gameObject.SetActiveRecursively(true);
        loading.active = true;

        if (transform.Find("Offline") != null) {
            transform.Find("Offline").gameObject.SetActiveRecursively(false);
        }

        if (transform.Find("Lock") != null) {
            transform.Find("Lock").gameObject.SetActiveRecursively(false);
        }

        if (transform.Find("Facebook") != null) {
            transform.Find("Facebook").gameObject.SetActiveRecursively(false);
        }

        if (transform.Find("GooglePlay") != null) {
            transform.Find("GooglePlay").gameObject.SetActiveRecursively(false);
        }

        if (transform.Find("Apple") != null) {
            transform.Find("Apple").gameObject.SetActiveRecursively(false);
        }

        if (transform.Find("Ammount") != null) {
            transform.Find("Ammount").gameObject.SetActiveRecursively(false);
        }

        if (transform.Find("Sale") != null) {
            transform.Find("Sale").gameObject.SetActiveRecursively(false);
        }

        if (itemLevel != null) {
            itemLevel.SetActiveRecursively(false);
        }

        if (coinSprite != null) {
            coinSprite.enabled = false;
        }

        if (priceLabel != null) {
            priceLabel.text = "loading".Localize();
        }

        boughtSprite.enabled = false;
        equippedSprite.enabled = false;

        // The image shows only when a path is known, for example from the local copy loaded in
        // UpdateData.
        if (storeItem != null && storeItem.ImagePath != null) {
            DisplayImage();
        }
        else {
            itemSprite.enabled = false;
        }

        selectedGameObject.active = isSelected;
    }

    /// <summary>
    /// Locked branch: the item image turns black, the price turns grey and the lock label shows the
    /// required level. Otherwise the lock is handled once per item: the first display plays the
    /// unlock animation and stores "unlock.elements.{PersistID}" as true, and later displays
    /// destroy the lock at once.
    /// </summary>
    public void DisplayLevel() {
        Transform lockTransform = transform.Find("Lock");
        if (MobUILoadSaveManager.Singleton.GetRPGLevel() < storeItem.RequiredLevel) {
            Color lockedColor = new Color(0.3f, 0.3f, 0.3f, 1.0f);
            itemSprite.color = Color.black;
            isLocked = true;
            coinSprite.color = lockedColor;
            priceLabel.color = lockedColor;
            string localized = string.Format("store.level.item.level.short".Localize(), storeItem.RequiredLevel);

            if (lockTransform != null) {
                transform.Find("Lock/Label/Base").GetComponent<UILabel>().text = localized;
                transform.Find("Lock/Label/Shadow").GetComponent<UILabel>().text = localized;
            }
        }
        else if(lockTransform != null) {

            string idLock = string.Format("unlock.elements.{0}", storeItem.PersistID);
            // A RequiredLevel of -1 skips the animation and goes straight to destroying the lock.
            if (storeItem.RequiredLevel != -1 && (!MobUILoadSaveManager.Singleton.Contains(idLock) || !MobUILoadSaveManager.Singleton.GetElement<bool>(idLock))) {
                string localized = string.Format("store.level.item.level.short".Localize(), storeItem.RequiredLevel);
                transform.Find("Lock/Label/Base").GetComponent<UILabel>().text = localized;
                transform.Find("Lock/Label/Shadow").GetComponent<UILabel>().text = localized;

                StartCoroutine(PlayUnlockAnimation(lockTransform.gameObject));

                MobUILoadSaveManager.Singleton.SetElement<bool>(idLock, true);
            }
            else {
                Destroy(lockTransform.gameObject);
            }
        }
    }

    /// <summary>
    /// Starts with the price and all three optional badge children hidden, then turns on the one
    /// that matches the currency.
    /// </summary>
    public void DisplayCurrency() {
        coinSprite.enabled = true;
        coinSprite.spriteName = CoinSprite;

        priceGO.SetActiveRecursively(false);
        GameObject facebookGO = null;
        Transform facebookTransform = transform.Find("Facebook");
        if (facebookTransform != null) {
            facebookGO = facebookTransform.gameObject;
            facebookGO.SetActiveRecursively(false);
        }

        GameObject reviewGooglePlayGO = null;
        Transform reviewGooglePlayTransform = transform.Find("GooglePlay");
        if (reviewGooglePlayTransform != null) {
            reviewGooglePlayGO = reviewGooglePlayTransform.gameObject;
            reviewGooglePlayGO.SetActiveRecursively(false);
        }

        GameObject reviewApplePlayGO = null;
        Transform reviewApplePlayTransform = transform.Find("Apple");
        if (reviewApplePlayTransform != null) {
            reviewApplePlayGO = reviewApplePlayTransform.gameObject;
            reviewApplePlayGO.SetActiveRecursively(false);
        }

        //shows the ${currency}${value}
        switch (storeItem.Currency) {
            // Badge currencies show their badge only while the item is not owned.
            case "facebook":
                facebookGO.SetActiveRecursively(!storeItem.HasItem);
                break;
            case "reviewgoogleplay":
                reviewGooglePlayGO.SetActiveRecursively(!storeItem.HasItem);
                break;
            case "reviewapple":
                reviewApplePlayGO.SetActiveRecursively(!storeItem.HasItem);
                break;
            case "freeoffers":
                priceGO.SetActiveRecursively(true);
                priceLabel.text = "free".Localize();
                break;
            default:
                priceGO.SetActiveRecursively(true);
				// Without an ImagePricePath the price shows as text only, with the coin icon
				// hidden.
				if (storeItem.ImagePricePath == null) {
					priceLabel.text = storeItem.DisplayPrice;
					coinSprite.enabled = false;
				}
				else {
					priceLabel.text = storeItem.DisplayPrice;
				}
                break;
        }


    }

    /// <summary>
    /// For consumables the count shows only when it is above zero. For any other type the Ammount
    /// child is destroyed for good, which is why later lookups of it check for null.
    /// </summary>
    public void DisplayAmmount() {
        if (storeItem.Type.Equals("consumable") && !StoreItem.HideAmmount) {
            if (storeItem.CurrentAmmount > 0)
                ammountLabel.text = storeItem.DisplayAmmount;
            else
                transform.Find("Ammount").gameObject.SetActiveRecursively(false);
        }
        else {
            Transform tf = transform.Find("Ammount");
            if (tf != null) {
                Destroy(tf.gameObject);
            }
        }
    }

    /// <summary>
    /// Worked example: with a slot width of 10, MaxLevel 5 and CurrentLevel 0, the base bar is 50
    /// wide at x = -25, and the element bar is max(0, 2) = 2 wide at the same x. So an empty level
    /// still shows a sliver, and both bars start from one point.
    /// </summary>
    public virtual void DisplayUpgradeLevel() {
        if (storeItem.Type.Equals("upgradable")) {
            var maxLevelSprite = itemLevel.transform.Find("Base").GetComponent<UITiledSprite>();
            var currentLevelSprite = itemLevel.transform.Find("Element").GetComponent<UITiledSprite>();

            var elementScale = currentLevelSprite.transform.localScale;

            maxLevelSprite.transform.localScale = new Vector3(levelSlotWidth * storeItem.MaxLevel, elementScale.y, elementScale.z);
            maxLevelSprite.transform.localPosition = new Vector3(-(levelSlotWidth * storeItem.MaxLevel) / 2, 0, 0);

            currentLevelSprite.transform.localScale = new Vector3(Mathf.Max(levelSlotWidth * storeItem.CurrentLevel, 2), elementScale.y, elementScale.z);
            currentLevelSprite.transform.localPosition = new Vector3(-(levelSlotWidth * storeItem.MaxLevel) / 2, 0, 0);
        }
        else {
            // Non-upgradable items lose the level bar; later code guards itemLevel against this.
            Destroy(itemLevel);
        }
    }

    public void DisplaySale() {
        // Expects a "Sale" child; it is hidden first, so it stays off when the item has no sale.
        var saleGO = transform.Find("Sale").gameObject;
        saleGO.SetActiveRecursively(false);
        if (storeItem.Sale != null) {
            saleGO.SetActiveRecursively(true);
            saleGO.GetComponentInChildren<UILabel>().text = storeItem.Sale.DisplayText;
        }
    }

    public void DisplayStatus() {
        if (equippedSprite != null) {
            equippedSprite.enabled = storeItem.IsEquipped;
        }

        if (boughtSprite != null) {
            boughtSprite.enabled = storeItem.HasItem;
        }

        // Owning the item hides the price even after DisplayCurrency turned it on.
        if (storeItem.HasItem) {
            priceGO.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Does nothing when ImagePath is null, so any earlier image stays in place.
    /// </summary>
    public void DisplayImage() {
        if (storeItem.ImagePath != null) {
            if (storeItem.ResourceAsset) {
                // DestroyImmediate removes the old widget at once, so AddComponent can put a
                // UITexture on the same GameObject in the same call. The swap happens only once,
                // because later calls find a UITexture already there.
                if (itemSprite.GetType() != typeof(UITexture)) {
                    GameObject go = itemSprite.gameObject;
                    DestroyImmediate(itemSprite);
                    itemSprite = go.AddComponent<UITexture>();
                }
                UITexture texture = itemSprite as UITexture;
                // Each call creates a new material and loads the texture from Resources by
                // ImagePath.
                texture.material = new Material(Shader.Find("Unlit/Transparent Colored"));
                texture.material.mainTexture = Resources.Load(storeItem.ImagePath) as Texture2D;
                texture.MakePixelPerfect();
            }
            else {
                UISprite sprite = itemSprite as UISprite;
                sprite.spriteName = storeItem.ImagePath;
            }

            itemSprite.MakePixelPerfect();

            // The scale factor is applied after MakePixelPerfect sets the size.
            itemSprite.transform.localScale *= storeItem.ImageScale;

            itemSprite.enabled = true;
        }
    }

    /// <summary>
    /// Plays the lock's animation and waits for its clip to finish. It then tweens the item image
    /// to white, undoing the black set in the locked state, and fades each lock widget's alpha to 0
    /// over 0.3 s. After a 0.4 s wait, slightly longer than the fade, it destroys the lock.
    /// </summary>
    private IEnumerator PlayUnlockAnimation(GameObject lockElement) {
        if (lockElement != null) {
            lockElement.animation.Play();
            yield return new WaitForSeconds(lockElement.animation.clip.length);
            var sprite = transform.Find("Image/Item").GetComponent<UIWidget>();
            TweenColor.Begin(sprite.gameObject, 0.3f, Color.white);
            var widgets = lockElement.GetComponentsInChildren<UIWidget>();
            foreach (var widget in widgets) {
                TweenColor.Begin(widget.gameObject, 0.3f, new Color(widget.color.r, widget.color.g, widget.color.b, 0));
            }
            yield return new WaitForSeconds(0.4f);
            Destroy(lockElement);

        }
    }
}
