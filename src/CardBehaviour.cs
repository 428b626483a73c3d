/*
 * Drives one on-screen card: its buttons flip or rotate the card, and each frame its Image shows
 * the cached sprite for the side facing up.
 */
using UnityEngine;
using UnityEngine.UI;
using dorvero.model;
using Assets.Scripts.image;
using Assets.image;

public class CardBehaviour : MonoBehaviour {

    public Button FlipButton;
    public Button RotateButton;
    public Card card;

    private void Start() {
        FlipButton.onClick.AddListener(Flip);
        RotateButton.onClick.AddListener(Rotate);
    }

    private void Flip() {
        card.Flip();
    }

    // Rotate the card 90 degrees when this context menu item is picked in the Inspector.
    [ContextMenu("Rotate 90 Degrees")]
    void Rotate() {
        // The button also calls this, and each call adds another quarter turn.
        transform.rotation = Quaternion.Euler(0, 0, 90) * transform.rotation;
    }

    private void Update() {
        // Runs every frame, so a flip shows on the next frame without decoding the file again.
        GetComponent<Image>().sprite = SpriteProxyFactory.SpriteProxyInstance.Sprite(card.ActiveImage);
    }

}
