/*
 * Makes a sprite card behave like a pressable button. A press lifts it forward, flattens its
 * rotation, draws it above other cards and registers it as the current card on the Association
 * singleton. A release restores the draw order, clears that registration and sends the card back.
 * The first press records the resting position and rotation, and later releases reuse them.
 * InputManager focus lets moves and releases keep tracking a press that began on this card.
 */
using UnityEngine;
using DG.Tweening;

public class Card : InputBase 
{
	private int numberCard;
	
	private Quaternion rotation;
	private Vector3 position;

	public bool isDeActive = false;

	/// <summary>
	/// Lets SaveInf capture the resting pose only once, so later presses on an already lifted or
	/// flattened card cannot overwrite it.
	/// </summary>
	private bool firstClick = false;

	#region property
	public int NumberCard 
	{
		get { return numberCard; }
		set { numberCard = value; }
	}


	public bool Enabled
	{
		get { return isDeActive; }
		set { isDeActive = value; }
	}
	#endregion

	#region set
	public void SetSprite(Sprite sprite)
	{
		GetComponent<SpriteRenderer> ().sprite = sprite;
	}
	#endregion

	#region animation

	public void ToBack()
	{
		// Before any press, the saved position is still unset, so the tween is skipped. A card
		// with isDeActive set is not moved back either, though its rotation is still restored.
		if (firstClick && !isDeActive)
		    transform.DOMove (position, 0.3f).SetEase (Ease.InOutBounce);
		
		transform.rotation = rotation;
	}

	public void SavePos()
	{

	}

	public void Click()
	{
		// Each call pushes the card another 5 units along +z. Repeated ButtonDown calls from
		// OnTouchMove stack these offsets until ToBack tweens the card to its saved point.
		transform.position += Vector3.forward * 5;
		transform.rotation = Quaternion.Euler (Vector3.zero);
	}

	public void SaveInf()
	{
		if (!firstClick) {
			firstClick = true;
			rotation = transform.rotation;
			position = transform.position;
		}
	}
	#endregion
	#region TouchInput



	public void BackToSortingLayer()
	{
		GetComponent<SpriteRenderer> ().sortingOrder = 3;
	}

	public void ClickUp()
	{
		GetComponent<SpriteRenderer> ().sortingOrder = 3;
		Association.Instance.NumberActiveCard = -1;
		Association.Instance.CurrentCard = null;
		ToBack ();
	}

	public void ButtonUp()
	{
		GetComponent<SpriteRenderer> ().sortingOrder = 3;
		Association.Instance.NumberActiveCard = -1;
		Association.Instance.CurrentCard = null;
		ToBack ();
	}
	
	public void ButtonDown()
	{
		GetComponent<SpriteRenderer> ().sortingOrder = 4;
		Association.Instance.CurrentCard = this;
		Association.Instance.NumberActiveCard = numberCard;
		SaveInf ();
		Click ();
		SavePos ();
	}
	
	public override bool OnTouchDown(Vector2 point)
	{
		ChackActive ();
		
		focus = true;
		
		InputManager.Instance.SetFocus(GetComponent<InputBase>());
		
		ButtonDown ();
		
		return true;
	}
	
	public override bool OnTouchUp(Vector2 point)
	{
		ChackActive ();
		
		if(focus)
		{
			focus = false;
			
			InputManager.Instance.RemoveFocus(GetComponent<InputBase>());
			
			if(this.gameObject.GetComponent<Collider2D>().OverlapPoint(point))
			{
				ButtonUp();
				
			}
		}
		
		return true;
	}
	
	public override bool OnTouchMove(Vector2 point)
	{
		ChackActive ();
		
		if(focus)
		{
			if(this.gameObject.GetComponent<Collider2D>().OverlapPoint(point))
			{
				ButtonDown();
				
			}
			else
			{
				ButtonUp();
			}
		}
		
		
		return true;
	}
	
	public override bool OnTouchExit(Vector2 point)
	{
		focus = false;
		
		ButtonUp();
		
		ChackActive ();
		
		return true;
	}

	bool ChackActive()
	{
		if (isDeActive)
			return false;
		else
			return true;
	}
	#endregion
}
