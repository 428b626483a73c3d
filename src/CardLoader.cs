/*
 * Builds the table for the chosen game, or the launcher's default if none was chosen. Every file
 * in that game's folder becomes a card with the shared back image, and the card prefab is
 * instantiated under the parent object.
 */
using UnityEngine;
using dorvero.model;
using Assets.image;
using System.IO;

public class CardLoader : MonoBehaviour
{   
    [SerializeField]
    private GameObject cardPrefab;

    [SerializeField]
    private GameObject parent;

    void Start()
    {
        string game = GameLauncherBehaviour.selectedGame;
        if(game == null) {
            game = GameLauncherBehaviour.DEFAULT_GAME;
        }
        string path = Path.Combine(Application.persistentDataPath, "games", game);
        Debug.Log("Load images: " + path);
        // Every file is used as a card face, whatever its type.
        string[] filePaths = System.IO.Directory.GetFiles(path);
        for (int i = 0; i < filePaths.Length; i++)
        {
            Debug.Log("Image " + i + ": " + filePaths[i]);
            LoadCard(filePaths[i]);
        }

    }

    private void LoadCard(string path)
    {
        Card card = CardFactory.CreateCard(path, System.IO.Path.Combine(Application.streamingAssetsPath, "Sprites", "back.png"));
        // The texture is decoded only to read the face's pixel size, and it is destroyed right
        // after.
        Texture2D texture = TextureFactory.CreateTexture(card.FaceImage.Bytes);
        GameObject cardObject = SetupCard(card, texture.width, texture.height);
        Destroy(texture);
        Instantiate(cardObject, transform.position, transform.rotation, parent.transform);
    }

    private GameObject SetupCard(Card cardModel, int width, int height)
    {
        // The prefab itself is edited before cloning, so each Instantiate copies the values set
        // for that card.
        cardPrefab.GetComponentInChildren<CardBehaviour>().card = cardModel;
        cardPrefab.GetComponentInChildren<CardBehaviour>().GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(width, height);
        return cardPrefab;
    }
}
