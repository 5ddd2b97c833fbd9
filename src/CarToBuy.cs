/*
 * Backs one car card in the shop. Awake copies speed, handling and braking from the car's
 * CarControl into sliders and labels, and decides whether the card starts unlocked. Unlock spends
 * saved cash on the car, records it as unlocked and selected, and raises the static UpdateCashDel
 * so every enabled card refreshes its cash label. Without enough cash it opens BuyCashDialog with
 * the shortfall instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarToBuy : MonoBehaviour {

    public delegate void DelegateUpdateCash();
    public static event DelegateUpdateCash UpdateCashDel;

    public int price;
    public bool unlocked;

    public GameObject objLock;
    public Text textPrice;
    public Text textCurrentCash;


    int currentCash;

    public GameObject objCar;
    CarControl carControl;


    public string carName;

    float speed;		// MAX SPEED
    float handling;	// X SPEED
    float braking;	// BRAKE STEP



    [Header("Speed")]
    public Slider sliderSpeed;
    public Text textSpeed;

    [Header("Handling")]
    public Slider sliderHandling;
    public Text textHandling;

    [Header("Braking")]
    public Slider sliderBraking;
    public Text textBraking;


    /// <summary>
    /// The car listens to its own purchase event and to the ad reward event, so every visible item
    /// refreshes its cash label after any purchase. A car shown again catches up on what it missed.
    /// </summary>
    void OnEnable() {
        UpdateCash();
        UpdateCashDel += UpdateCash;
        BuyCashDialog.UpdateCashDel += UpdateCash;

    }

    void OnDisable() {
        UpdateCashDel -= UpdateCash;
        BuyCashDialog.UpdateCashDel -= UpdateCash;
    }

    void Awake() {

        UpdateCash();

        carControl = objCar.GetComponent<CarControl>();

        // The name is taken from the car's GameObject, and GameData uses it as the key for unlock
        // and selection.
        carName = objCar.name;

        speed = carControl.maxSpeed;
        handling = carControl.xSpeed;
        braking = carControl.brakeStep;


        sliderSpeed.value = speed;
        textSpeed.text = speed.ToString();

        sliderHandling.value = handling;
        // The labels rescale the raw values while the sliders keep them: an xSpeed of 0.5 shows as
        // 5 and a brakeStep of 0.02 shows as 20.
        textHandling.text = (handling * 10).ToString();

        sliderBraking.value = braking;
        textBraking.text = (braking * 1000).ToString();





        // A card ticked unlocked in the inspector skips the saved lookup and never sets its price
        // label.
        if(!unlocked) {
            unlocked = GameData.GetCarUnloked(carName);
            textPrice.text = price.ToString("n0");
        }

        if(unlocked && objLock != null) {
            objLock.SetActive(false);
        }
    }



    public void Unlock() {

        // currentCash holds the value from the last UpdateCash. With price 2000 and 1500 cash, the
        // dialog opens asking for 500.
        if(currentCash >= price) {

            GameData.SetCarUnloked(carName);
            unlocked = true;

            currentCash -= price;
            GameData.SetCash(currentCash);

            UpdateCashDel();

            objLock.SetActive(false);

            GameData.SetCharacterSelected(carName);

            AnalyticsIntegration.instance.EventCarPurchased(carName);
        } else {

            int moreCash = price - currentCash;
            BuyCashDialog.instance.OpenDialog(moreCash);
        }

    }


    void UpdateCash() {
        currentCash = GameData.GetCash();
        textCurrentCash.text = currentCash.ToString();
    }
}
