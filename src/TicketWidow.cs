/*
 * Opens and closes a ticket popup by playing named animations, keeping isWindowOpen in step.
 */
using UnityEngine;

public class TicketWidow : MonoBehaviour {

    public bool isWindowOpen = false;

    void Start() {

    }

    void Update() {

    }

    public void BtnCloseTicket() {

        isWindowOpen = false;
        animation.Play("popup_close");
    }

    public void BtnOpenTicket() {

        isWindowOpen = true;
        animation.Play("popup_open");
    }
}
