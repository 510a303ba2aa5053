/*
 * Makes one paintable part of a picture: a tap paints it with the selected swatch's color and
 * number, and the tap that completes the answer key adds coins, advances the level with 9 wrapping
 * to 0, and plays the finish effects.
 */
using UnityEngine;
using DG.Tweening;

public class Element : InputBase 
{

	public int numColor;

	public int NumColor
	{
		get
		{
			return numColor;
		}
		set
		{
			numColor = value;
		}
	}

	public override bool OnTouchDown (Vector2 point)
	{
        AudioController.PlaySound(Coloring.Instance.click2.clip, Vector3.zero);
        Coloring.Instance.TimeActive = Mathf.FloorToInt(Time.time);
        GetComponent<SpriteRenderer>().color = Coloring.Instance.ColorActive;
		numColor = Coloring.Instance.NumberAciveColor;
		
		if(Coloring.Instance.ChackElementsColor())
		{
			Coloring.Instance.AddFinishMoney();
		    Coloring.Instance.Level ++;
		    if (Coloring.Instance.Level > 9)
		    {
		        Coloring.Instance.Level = 0;
		    }
			Coloring.Instance.Efects();
		    // The 3 s delay plus the 1 s scale make a 4 s wait before the scene reloads.
		    Coloring.Instance.process.transform.DOScale(Vector3.one, 1f).SetEase(Ease.OutBounce).SetDelay(3f).OnComplete(() =>
		    {
                GameManager.Instance.LayoutTransition(GameManager.Scenes.Coloring);
		    });
            
		}
	    
		return true;
	}



	public override bool OnTouchUp (Vector2 point)
	{
		return true;
	}
}
