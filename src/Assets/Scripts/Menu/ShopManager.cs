using UnityEngine;

[System.Serializable]
public class ShopManager : MonoBehaviour
{
	public static float MODAL_LEVEL_1 = -5.0f;

	public virtual int getTotalMoney () { return 0; }
	public virtual void addMoney (int amount) { }
	public virtual void prepareNeedCashPanel (int amount) { }
	public virtual void notEnoughCashOkButtonPressed () { }

	public virtual void turnModalOn () { }
	public virtual void turnModalOff () { }
	public virtual void setModalLevel (float level) { }
	public virtual void slideVertical (GameObject panel, float amount) { }
	public virtual void slideVertical (GameObject panel, float amount, GameObject target, string oncomplete) { }

	public virtual void shopPressed () { }
	public virtual void shopBackPressed () { }
	public virtual void buy3XPressed () { }
	public virtual void buy4XPressed () { }
	public virtual void buy5XPressed () { }
	public virtual void buy6XPressed () { }
	public virtual void buyDoubleCashPressed () { }
	public virtual void buyRemoveAdsPressed () { }
	public virtual void restorePurchasesPressed () { }
	public virtual void popupOkPressed () { }
	public virtual void popupNoPressed () { }
	public virtual void popupFailOkPressed () { }
	public virtual void popupSuccessOkPressed () { }
	public virtual void popupProductFailOkPressed () { }
	public virtual void popupNoPaymentsOkPressed () { }
	public virtual void setGUIFromWaitingToNormal () { }

	public virtual void buyPremiumCar1Pressed () { }
	public virtual void collectLocalPremiumPrices () { }
	public virtual void openDoubleCashPressed () { }

	public virtual void productListReceived () { }
	public virtual void productListFailed () { }
	public virtual void cashDoublerReceived () { }
	public virtual void doubleCashFailed () { }
	public virtual void purchaseFinished (string productId, bool restored) { }
	public virtual void purchaseFailed () { }
	public virtual void afterCashDoublerRestored () { }
	public virtual void afterRemoveAdsRestored () { }
	public virtual void afterPremiumCar1Restored () { }
}
