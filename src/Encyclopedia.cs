/*
 * Shows a pager of localized info pages with back and next buttons. Each time the object is
 * enabled, it rebuilds the button sprites and page sprites from textures supplied by the language
 * manager, then shows the first page. Next cycles through the pages, and back hands control to the
 * menu controller. Handlers are attached once in Start, so enabling the object again adds no
 * duplicates.
 */
using UnityEngine;

public class Encyclopedia : MonoBehaviour {

    public Button back_btn;
    public Button next_btn;
    public Sprite[] images;
    private Sprite[] loadedImages;
    public SpriteRenderer background;
    private int currentImage;

	
	// Use this for initialization
    void Start()
    {
        AddEventToButtons();
    }

    void OnEnable()
    {
        // Starting at -1 lets the NextButtonPressed call below advance to page 0.
        currentImage = -1;
        SetButtonLocalize();
        SetImageLocalize();
        DeselectAllButtons();
        NextButtonPressed();
    }

    private void SetButtonLocalize()
    {
        Texture2D back_n = LanguageController.INSTANCE.languageManager.GetTexture("Button.back_n") as Texture2D;
        Texture2D back_h = LanguageController.INSTANCE.languageManager.GetTexture("Button.back_h") as Texture2D;
        Texture2D next_n = LanguageController.INSTANCE.languageManager.GetTexture("Button.next_n") as Texture2D;
        Texture2D next_h = LanguageController.INSTANCE.languageManager.GetTexture("Button.next_h") as Texture2D;

        back_btn.imageButtonNormal = Sprite.Create(back_n, new Rect(0, 0, back_n.width, back_n.height), new Vector2(0.5f, 0.5f));
        back_btn.imageButtonHover = Sprite.Create(back_h, new Rect(0, 0, back_h.width, back_h.height), new Vector2(0.5f, 0.5f));

        next_btn.imageButtonHover = Sprite.Create(next_h, new Rect(0, 0, next_h.width, next_h.height), new Vector2(0.5f, 0.5f));
        next_btn.imageButtonNormal = Sprite.Create(next_n, new Rect(0, 0, next_n.width, next_n.height), new Vector2(0.5f, 0.5f));

        back_btn.spriteRenderer.sprite = back_btn.imageButtonNormal;
        next_btn.spriteRenderer.sprite = next_btn.imageButtonNormal;

    }

    private void SetImageLocalize()
    {
        // Sprites made on a previous enable are destroyed before being replaced, so repeated
        // enables do not keep old ones.
        if (loadedImages != null)
            foreach (Sprite old in loadedImages) Destroy(old);
        loadedImages = new Sprite[images.Length];
        for (int index = 0; index < images.Length; index++)
        {
            Sprite sprite = images[index];
            // The serialized sprites only supply names and order; the texture shown comes from the
            // key InfoPage. plus that name.
            Texture2D spriteLocalized = LanguageController.INSTANCE.languageManager.GetTexture("InfoPage." + sprite.name) as Texture2D;
            loadedImages[index] = Sprite.Create(spriteLocalized, new Rect(0, 0, spriteLocalized.width, spriteLocalized.height), new Vector2(0.5f, 0.5f));
        }

    }

    private void AddEventToButtons()
    {
        back_btn.OnClick += new Button.OnClickEvent(BackButtonPressed);
        next_btn.OnClick += new Button.OnClickEvent(NextButtonPressed);
    }

    void BackButtonPressed()
    {
        FirstMenuController.INSTANCE.LoadPrevPage();
    }

    void NextButtonPressed()
    {
        currentImage++;

        // Wraps around: with three pages, index 2 advances to 3 and resets to 0. At least one
        // image is required, because index 0 is read.
        if (currentImage >= loadedImages.Length)
        {
            currentImage = 0;
        }

        Sprite sprite = loadedImages[currentImage];
        background.sprite = sprite;

    }

    private void DeselectAllButtons()
    {
        next_btn.deselectedButton();
        back_btn.deselectedButton();
    }
}
