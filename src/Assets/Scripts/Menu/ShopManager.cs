using System.Collections;
using UnityEngine;

[System.Serializable]
public class ShopManager : MonoBehaviour
{
	public 	static 	float 	MODAL_LEVEL_1 	= -5.0f ;
	
	public 	GameObject 	sprite_modal_background ;
	public 	GameObject 	panel_need_cash ;
	public 	UILabel 	label_need_cash ;
	public 	GameObject 	panel_shop ;
	public 	GameObject 	panel_shop_buttons ;
	public 	GameObject 	panel_waiting ;
	public 	UILabel 	label_waiting ;
	public 	GameObject 	panel_purchase_success ;
	public 	UILabel 	label_purchase_success ;
	public 	GameObject 	panel_purchase_fail ;
	public 	UILabel 	label_purchase_fail ;
	public 	GameObject 	panel_product_fail ;
	public 	GameObject 	panel_no_payments ;
	
	private 	RTSCam 				rtsCam ;
	private 	MyIABGUIManager 	iabManager ;
	private 	bool 				restoringPurchases ;
	
	private 	int 	CASH_3X_AMOUNT 	= 40000 ;
	private 	int 	CASH_4X_AMOUNT 	= 80000 ;
	private 	int 	CASH_5X_AMOUNT 	= 300000 ;
	private 	int 	CASH_6X_AMOUNT 	= 650000 ;
	private 	float 	PANEL_SLIDE_AMOUNT 	= 775.0f ;
	
	public virtual void Awake ()
	{
		if (Camera.main != null)
			rtsCam = Camera.main.GetComponent<RTSCam>();
	}
	
	public virtual void Start ()
	{
		iabManager = (MyIABGUIManager) GameObject.Find("MyIABGUIManager").GetComponent(typeof(MyIABGUIManager));
		NGUITools.SetActive(panel_shop, false);
		NGUITools.SetActive(panel_need_cash, false);
		NGUITools.SetActive(panel_waiting, false);
		NGUITools.SetActive(panel_purchase_success, false);
		NGUITools.SetActive(panel_purchase_fail, false);
		NGUITools.SetActive(panel_product_fail, false);
		NGUITools.SetActive(panel_no_payments, false);
	}
	
	// Wallet
	
	public virtual int getTotalMoney ()
	{
		return SaveGameManager.getTotalMoney();
	}
	
	public virtual void addMoney (int amount)
	{
		SaveGameManager.increaseTotalMoney(amount);
	}
	
	public virtual void prepareNeedCashPanel (int amount)
	{
		label_need_cash.text = LocalizeAtlas.getNeedMoreCashLabel(amount);
		NGUITools.SetActive(panel_need_cash, true);
		slideVertical(panel_need_cash, PANEL_SLIDE_AMOUNT);
		turnModalOn();
		setModalLevel(MODAL_LEVEL_1);
		setCloseDialogCallback("notEnoughCashOkButtonPressed");
	}
	
	public virtual void notEnoughCashOkButtonPressed ()
	{
		slideVertical(panel_need_cash, -PANEL_SLIDE_AMOUNT, gameObject, "disableNeedCashPanel");
		setCloseDialogCallback(null);
	}
	
	public virtual void disableNeedCashPanel ()
	{
		NGUITools.SetActive(panel_need_cash, false);
		if (!panel_shop.activeSelf)
			turnModalOff();
	}
	
	// "No" on the need cash popup closes it, "OK" takes the player to the shop
	public virtual void popupNoPressed ()
	{
		notEnoughCashOkButtonPressed();
	}
	
	public virtual void popupOkPressed ()
	{
		notEnoughCashOkButtonPressed();
		shopPressed();
	}
	
	// Modal and panels
	
	public virtual void turnModalOn ()
	{
		NGUITools.SetActive(sprite_modal_background, true);
		if (rtsCam != null)
			rtsCam.enabled = false;
	}
	
	public virtual void turnModalOff ()
	{
		NGUITools.SetActive(sprite_modal_background, false);
		if (rtsCam != null)
			rtsCam.enabled = true;
	}
	
	public virtual void setModalLevel (float to)
	{
		sprite_modal_background.transform.localPosition = new Vector3(sprite_modal_background.transform.localPosition.x, sprite_modal_background.transform.localPosition.y, to);
	}
	
	public virtual void slideVertical (GameObject panel, float amount)
	{
		iTween.MoveTo(panel, iTween.Hash("position", new Vector3(panel.transform.localPosition.x, panel.transform.localPosition.y + amount, panel.transform.localPosition.z), "time", 0.2f, "easetype", iTween.EaseType.linear, "isLocal", true));
	}
	
	public virtual void slideVertical (GameObject panel, float amount, GameObject oncompletetarget, string oncomplete)
	{
		iTween.MoveTo(panel, iTween.Hash("position", new Vector3(panel.transform.localPosition.x, panel.transform.localPosition.y + amount, panel.transform.localPosition.z), "time", 0.2f, "easetype", iTween.EaseType.linear, "isLocal", true, "oncompletetarget", oncompletetarget, "oncomplete", oncomplete));
	}
	
	private void setCloseDialogCallback (string callback)
	{
		CarSelectOSDManager.closeDialogCallback = callback;
		GameModeOSDManager.closeDialogCallback = callback;
	}
	
	// Shop
	
	public virtual void shopPressed ()
	{
		NGUITools.SetActive(panel_shop, true);
		turnModalOn();
		setModalLevel(MODAL_LEVEL_1);
		setCloseDialogCallback("shopBackPressed");
		if (!canMakePayments())
			return;
		setGUIFromNormalToWaiting(LocalizeAtlas.getRetrievingProductsLabel());
		iabManager.requestProductData(null);
	}
	
	public virtual void shopBackPressed ()
	{
		NGUITools.SetActive(panel_shop, false);
		turnModalOff();
		setCloseDialogCallback(null);
	}
	
	public virtual void buy3XPressed () { if (canMakePayments()) { setGUIFromNormalToWaiting(LocalizeAtlas.getPleaseWaitLabel()); iabManager.buyCash3X(); } }
	public virtual void buy4XPressed () { if (canMakePayments()) { setGUIFromNormalToWaiting(LocalizeAtlas.getPleaseWaitLabel()); iabManager.buyCash4X(); } }
	public virtual void buy5XPressed () { if (canMakePayments()) { setGUIFromNormalToWaiting(LocalizeAtlas.getPleaseWaitLabel()); iabManager.buyCash5X(); } }
	public virtual void buy6XPressed () { if (canMakePayments()) { setGUIFromNormalToWaiting(LocalizeAtlas.getPleaseWaitLabel()); iabManager.buyCash6X(); } }
	public virtual void buyDoubleCashPressed () { if (canMakePayments()) { setGUIFromNormalToWaiting(LocalizeAtlas.getPleaseWaitLabel()); iabManager.buyDoubleCash(); } }
	public virtual void buyRemoveAdsPressed () { if (canMakePayments()) { setGUIFromNormalToWaiting(LocalizeAtlas.getPleaseWaitLabel()); iabManager.buyRemoveAds(); } }
	
	public virtual void buyPremiumCar1Pressed ()
	{
		if (!canMakePayments())
			return;
		turnModalOn();
		setGUIFromNormalToWaiting(LocalizeAtlas.getPleaseWaitLabel());
		iabManager.requestProductData(Globals.PREMIUM_CAR_1);
	}
	
	public virtual void restorePurchasesPressed ()
	{
		if (!canMakePayments())
			return;
		restoringPurchases = true;
		setGUIFromNormalToWaiting(LocalizeAtlas.getPleaseWaitLabel());
		iabManager.restorePurchases();
	}
	
	public virtual void collectLocalPremiumPrices ()
	{
		iabManager.requestPremiumProductData("ALL_PREMIUM_PRICES");
	}
	
	public virtual void openDoubleCashPressed ()
	{
		iabManager.requestProductData(Globals.CASH_DOUBLER);
	}
	
	private bool canMakePayments ()
	{
		if (MyIABGUIManager.canMakePayments is bool && (bool) MyIABGUIManager.canMakePayments)
			return true;
		turnModalOn();
		NGUITools.SetActive(panel_no_payments, true);
		setCloseDialogCallback("popupNoPaymentsOkPressed");
		return false;
	}
	
	private void setGUIFromNormalToWaiting (string label)
	{
		label_waiting.text = label;
		NGUITools.SetActive(panel_waiting, true);
		NGUITools.SetActive(panel_shop_buttons, false);
	}
	
	public virtual void setGUIFromWaitingToNormal ()
	{
		NGUITools.SetActive(panel_waiting, false);
		NGUITools.SetActive(panel_shop_buttons, true);
	}
	
	// Popups
	
	private void showPopup (GameObject popup, string callback)
	{
		setGUIFromWaitingToNormal();
		turnModalOn();
		NGUITools.SetActive(popup, true);
		setCloseDialogCallback(callback);
	}
	
	private void closePopup (GameObject popup)
	{
		NGUITools.SetActive(popup, false);
		if (panel_shop.activeSelf)
			setCloseDialogCallback("shopBackPressed");
		else {
			turnModalOff();
			setCloseDialogCallback(null);
		}
	}
	
	private void showSuccess (string label)
	{
		label_purchase_success.text = label;
		showPopup(panel_purchase_success, "popupSuccessOkPressed");
	}
	
	public virtual void popupSuccessOkPressed () { closePopup(panel_purchase_success); }
	public virtual void popupFailOkPressed () { closePopup(panel_purchase_fail); }
	public virtual void popupProductFailOkPressed () { closePopup(panel_product_fail); }
	public virtual void popupNoPaymentsOkPressed () { closePopup(panel_no_payments); }
	
	// Callbacks from MyIABGUIManager
	
	public virtual void productListReceived ()
	{
		setGUIFromWaitingToNormal();
		// the owned items of a restore follow in the same answer; none came if the flag is still set
		if (restoringPurchases)
			StartCoroutine(nothingRestored());
	}
	
	private IEnumerator nothingRestored ()
	{
		yield return null;
		if (!restoringPurchases)
			yield break;
		restoringPurchases = false;
		label_purchase_fail.text = LocalizeAtlas.getNotRestoredLabel();
		showPopup(panel_purchase_fail, "popupFailOkPressed");
	}
	
	public virtual void productListFailed ()
	{
		showPopup(panel_product_fail, "popupProductFailOkPressed");
	}
	
	public virtual void cashDoublerReceived ()
	{
		hudManager().cashDoublerResponseReceived(true);
	}
	
	public virtual void doubleCashFailed ()
	{
		hudManager().cashDoublerResponseReceived(false);
	}
	
	public virtual void purchaseFinished (string productId, bool restored)
	{
		if (productId == Globals.CASH_3X)
			giveCash(CASH_3X_AMOUNT);
		else if (productId == Globals.CASH_4X)
			giveCash(CASH_4X_AMOUNT);
		else if (productId == Globals.CASH_5X)
			giveCash(CASH_5X_AMOUNT);
		else if (productId == Globals.CASH_6X)
			giveCash(CASH_6X_AMOUNT);
		else if (productId == Globals.CASH_DOUBLER) {
			giveCashDoubler();
			showSuccess(restored ? LocalizeAtlas.getRestoreCashDoublerSuccessLabel() : LocalizeAtlas.getBuyCashDoublerSuccessLabel());
		} else if (productId == Globals.REMOVE_ADS) {
			giveRemoveAds();
			showSuccess(restored ? LocalizeAtlas.getRestorePurchasesSuccessLabel() : LocalizeAtlas.getBuyRemoveAdsSuccessLabel());
		} else if (productId == Globals.PREMIUM_CAR_1) {
			givePremiumCar1();
			showSuccess(restored ? LocalizeAtlas.getRestorePurchasesSuccessLabel() : LocalizeAtlas.getCongratsLabel());
		}
	}
	
	public virtual void purchaseFailed ()
	{
		label_purchase_fail.text = LocalizeAtlas.getPurchaseFailedLabel();
		showPopup(panel_purchase_fail, "popupFailOkPressed");
	}
	
	public virtual void afterCashDoublerRestored () { afterRestored(Globals.CASH_DOUBLER); }
	public virtual void afterRemoveAdsRestored () { afterRestored(Globals.REMOVE_ADS); }
	public virtual void afterPremiumCar1Restored () { afterRestored(Globals.PREMIUM_CAR_1); }
	
	// Owned products come back with every inventory; the popup only answers a restore
	private void afterRestored (string productId)
	{
		if (restoringPurchases) {
			restoringPurchases = false;
			purchaseFinished(productId, true);
		} else if (productId == Globals.CASH_DOUBLER)
			giveCashDoubler();
		else if (productId == Globals.REMOVE_ADS)
			giveRemoveAds();
		else
			givePremiumCar1();
	}
	
	private void giveCash (int amount)
	{
		addMoney(amount);
		showSuccess(LocalizeAtlas.getPurchaseSuccessLabel(amount));
	}
	
	private void giveCashDoubler ()
	{
		SecureSaveGameManager.saveHasDoubleCash(true, true);
		if (hudManager() != null)
			hudManager().afterBuyCashDoubler();
	}
	
	private void giveRemoveAds ()
	{
		SecureSaveGameManager.saveHasRemoveAds(true, true);
		Globals.hasRemoveAds = true;
		MyAdmobManager.hideBanner();
	}
	
	private void givePremiumCar1 ()
	{
		SaveGameManager.saveAvailableForCar(Globals.PREMIUM_CAR_ID_1, true, true);
		GameObject garage = GameObject.Find("CarSelectOSDManager");
		if (garage != null)
			((CarSelectOSDManager) garage.GetComponent(typeof(CarSelectOSDManager))).afterBuySuccessPremiumCar1();
	}
	
	private HUDManager hudManager ()
	{
		GameObject hud = GameObject.Find("HUDManager");
		return hud == null ? null : (HUDManager) hud.GetComponent(typeof(HUDManager));
	}
}
