/*
 * Runs the car carousel. Start shows only the car whose name matches the saved selection. The Next
 * and Previous buttons step through carList with a fade-out, a 0.1 second pause and a fade-in.
 * Each step saves the newly shown car as selected only when it is unlocked, so locked cars can be
 * browsed without changing the saved choice.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CarShop : MonoBehaviour {
	
	public List<CarToBuy> carList;
	int currentIndex;
	
	Animation animationCurrentCar;
	Animation animationNextCar;
	
	public Button buttonNextCar;
	public Button buttonPreviousCar;

	// Use this for initialization
	void Start () {
		
		string nameCharSelected = GameData.GetCharacterSelected();
		
		// If no car name matches, currentIndex stays 0 and the first car is shown.
		foreach(CarToBuy ctb in carList) {
			if(ctb.carName == nameCharSelected) {
				currentIndex = carList.IndexOf(ctb);
			} else {
				ctb.gameObject.SetActive(false);
			}
		}


		carList[currentIndex].gameObject.SetActive(true);
		
	}
	



	public void ButtonPreviousCar() {
		
		// Index 0 is the left end, so the tap does nothing there; ButtonNextCar likewise stops at
		// the last index.
		if(currentIndex > 0) {
			StartCoroutine("PreviousCar");
		}
		
	}

	IEnumerator PreviousCar() {

		// The button stays off through the 0.1 second wait, so the index cannot move twice during
		// one transition.
		buttonPreviousCar.interactable = false;

		animationCurrentCar = carList[currentIndex].gameObject.GetComponent<Animation>();
		animationCurrentCar.Play("FadeOutRight");
		
		currentIndex--;
		
		yield return new WaitForSeconds(0.1F);
		carList[currentIndex].gameObject.SetActive(true);
		
		animationNextCar = carList[currentIndex].gameObject.GetComponent<Animation>();
		animationNextCar.Play("FadeInLeft");
		
		SetSeleceted();

		buttonPreviousCar.interactable = true;
	}
	

	public void ButtonNextCar() {
		
		if(currentIndex < carList.Count - 1) {
			StartCoroutine("NextCar");
		}
		
	}

	IEnumerator NextCar() {

		buttonNextCar.interactable = false;

		animationCurrentCar = carList[currentIndex].gameObject.GetComponent<Animation>();
		animationCurrentCar.Play("FadeOutLeft");
		
		currentIndex++;
		
		yield return new WaitForSeconds(0.1F);
		carList[currentIndex].gameObject.SetActive(true);
		
		animationNextCar = carList[currentIndex].gameObject.GetComponent<Animation>();
		animationNextCar.Play("FadeInRight");
		
		SetSeleceted();

		buttonNextCar.interactable = true;
		
	}

	void SetSeleceted() {

		if(carList[currentIndex].unlocked) {
			GameData.SetCharacterSelected(carList[currentIndex].carName);
		}
		
	}


			
}
