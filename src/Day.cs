/*
 * Sets two digit sprites to the stage number parsed from a scene name beginning with "st"; other
 * scenes change nothing.
 */
using UnityEngine;

public class Day : MonoBehaviour
{

    [SerializeField]
    private UISprite[] Nums;

    private int NowStage;

    void Start()
    {
        if( Application.loadedLevelName.Substring( 0 , 2 ) == "st" )
        {
            NowStage = int.Parse( Application.loadedLevelName.Substring( 2 ));
            if( NowStage < 10 )
            {
                Nums[ 0 ].spriteName = "0";
                Nums[ 1 ].spriteName = NowStage.ToString();
            }
            else
            {
                // Stage 23 gives "2" then "3"; above 99 only the last two digits show.
                Nums[ 0 ].spriteName = ( NowStage / 10 % 10 ).ToString();
                Nums[ 1 ].spriteName = ( NowStage / 1 % 10 ).ToString();
            }
        }
    }
}
