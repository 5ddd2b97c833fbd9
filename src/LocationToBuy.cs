/*
 * Backs one location card. Start keeps the go button disabled until the location is unlocked,
 * either in the inspector or in saved data. UnlockScene deducts the price from saved cash and
 * raises UpdateCashDel so subscribed cards refresh; with too little cash it opens BuyCashDialog
 * with the difference. GoToScene loads the scene by name only once it is unlocked.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LocationToBuy : MonoBehaviour {

    public delegate void DelegateUpdateCash();
    public static event DelegateUpdateCash UpdateCashDel;

    public string sceneName;
    public int scenePrice;
    public bool sceneUnlocked;

    public Button btnGoToScene;
    public GameObject objLock;
    public Text textPrice;
    public Text textCurrentCash;

    public GameObject loadingPanel;

    int currentCash;


    /// <summary>
    /// The cash label is first filled in Start; these subscriptions keep it current after purchases
    /// and ad rewards.
    /// </summary>
    void OnEnable() {
        UpdateCashDel += UpdateCash;
        BuyCashDialog.UpdateCashDel += UpdateCash;

    }

    void OnDisable() {
        UpdateCashDel -= UpdateCash;
        BuyCashDialog.UpdateCashDel -= UpdateCash;
    }


    void Start() {

        UpdateCash();

        if(!sceneUnlocked) {
            btnGoToScene.interactable = false;
            sceneUnlocked = GameData.GetLocationUnloked(sceneName);
            textPrice.text = scenePrice.ToString("n0");
        }

        if(sceneUnlocked && objLock != null) {
            objLock.SetActive(false);
            btnGoToScene.interactable = true;
        }
    }




    public void UnlockScene() {

        // With scenePrice 3000 and 2500 cash, the dialog opens asking for 500.
        if(currentCash >= scenePrice) {

            GameData.SetLocationUnloked(sceneName);
            sceneUnlocked = true;

            currentCash -= scenePrice;
            GameData.SetCash(currentCash);

            UpdateCashDel();

            objLock.SetActive(false);
            btnGoToScene.interactable = true;

            AnalyticsIntegration.instance.EventLocationPurchased(sceneName);
        } else {
            int moreCash = scenePrice - currentCash;
            BuyCashDialog.instance.OpenDialog( moreCash );
        }
    }

    public void GoToScene() {

        if(sceneUnlocked) {
            // The loading panel is turned on first, so it covers the screen while the scene loads.
            loadingPanel.SetActive(true);
            SceneManager.LoadScene(sceneName);
        }
    }

    void UpdateCash() {
        currentCash = GameData.GetCash();
        textCurrentCash.text = currentCash.ToString("n0");
    }
}
