/*
 * Holds tk2d sprites and flags for the title and runs ManEffect1, 2 and 3 in that order at Start.
 */
using UnityEngine;

public class TitleEfect : MonoBehaviour 
{

	public tk2dSprite[] ManSprite;

    public bool[] EffectFlg;

	void Start () 
    {
        ManEffect1();
        ManEffect2();
        ManEffect3();
	}


    void ManEffect1()
    {     

    }
    void ManEffect2()
    {
     
    }
    void ManEffect3()
    {

    }
}
