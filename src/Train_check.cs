/*
 * Keeps only the train named by MenuScript.train_name: the match is activated and its array index
 * stored in MyInputController.train_index, which picks the horn sound, and every other train is
 * destroyed.
 */
using UnityEngine;

public class Train_check : MonoBehaviour {
    public GameObject[] trains;
    void Start() {
        RequestBanner();
        RequestInterstitial();
        for (int i = 0; i < trains.Length; i++) {
            if (trains[i].name != MenuScript.train_name) {
                Destroy(trains[i]);
            } else {
                trains[i].SetActive(true);
                MyInputController.train_index = i;
            }
        }
    }

    void RequestBanner() {
        string Bid = "ca-app-pub-0000000000000000/0000000000";
    }

    void RequestInterstitial() {
    }
}
