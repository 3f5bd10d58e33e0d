using UnityEngine;

/// <summary>
/// The menus' sprite button: the hover image under the mouse, the normal one otherwise, and
/// OnClick when it is clicked. Without its collider it takes no clicks.
/// </summary>
public class Button : MonoBehaviour
{
	public Sprite imageButtonNormal;
	public Sprite imageButtonHover;
	public SpriteRenderer spriteRenderer;

	public delegate void OnClickEvent();
	public event OnClickEvent OnClick;

	public bool enableCollider
	{
		get { return GetComponent<Collider2D>().enabled; }
		set { GetComponent<Collider2D>().enabled = value; }
	}

	void OnMouseEnter()
	{
		selectedButton();
	}

	void OnMouseExit()
	{
		deselectedButton();
	}

	void OnMouseUpAsButton()
	{
		if (OnClick != null)
		{
			OnClick();
		}
	}

	public void selectedButton()
	{
		spriteRenderer.sprite = imageButtonHover;
	}

	public void deselectedButton()
	{
		spriteRenderer.sprite = imageButtonNormal;
	}
}
