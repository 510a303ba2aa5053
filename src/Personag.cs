/*
 * Groups a picture's elements; their array order is the index ChackElementsColor compares against
 * arrayColorNum, and InitPeronage resets every element to white with number -1 before a round.
 */
using UnityEngine;

public class Personag : MonoBehaviour
{
    
    public Element[] arrayElements;
    public int[] colorNum;

    public void InitPeronage()
    {
        for (int i = 0; i < arrayElements.Length; i++)
        {
            arrayElements[i].NumColor = -1;
            arrayElements[i].GetComponent<SpriteRenderer>().color = Color.white;
        }
    }

    public void EnabledPeronage(bool value)
    {
        gameObject.SetActive(value);
    }

    public int LenghtArrayElement()
    {
        return arrayElements.Length;
    }
    
    public Element getElements(int num)
    {
        return arrayElements[num];
    }
}
