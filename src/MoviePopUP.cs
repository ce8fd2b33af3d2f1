/*
 * Runs a three-card collection screen kept in PlayerPrefs: at Start each key "CardN" holding N
 * unlocks that card's sprite and collider, then the object hides itself. While active, a finished
 * touch is raycast from PictureCamera, and a hit on an object named picture_1 to picture_3 opens
 * that picture's enlarged view. CardGetAction raises the saved count, records the new card and
 * opens the picture of the highest card saved. The popup methods toggle popup objects and
 * colliders, and PictureUpOff closes the enlarged view and hides every picture.
 */
using UnityEngine;


public class MoviePopUp : MonoBehaviour
{

    public GameObject MoviePopUpObj;
    public GameObject MovieAllCollider;


    public tk2dSprite[] CardSprite;
    /// <summary>
    /// Cached at Start and tested by CardGetAction before it is reloaded from PlayerPrefs, so the
    /// guard sees the count from Start or from the last call.
    /// </summary>
    private int CardGetCnt;

    public GameObject PictureUpObj;

    public GameObject[] PictureObj;
    public GameObject PicturePopUpObj;
    public tk2dSprite MovieBtn;

    public Camera PictureCamera;

    public Camera PicturePopUpCamera;


    // Use this for initialization
    void Start()
    {

        CardGetCnt = PlayerPrefs.GetInt("CardGetCnt");


        // A card unlocks only when key "CardN" holds N, the value CardGetAction writes; a missing
        // key reads 0 and leaves the card locked.
        if (PlayerPrefs.GetInt("Card1") == 1)
        {

            CardSprite[0].collider.enabled = true;
            CardSprite[0].SetSprite("movie_card_1");


        }

        if (PlayerPrefs.GetInt("Card2") == 2)
        {

            CardSprite[1].collider.enabled = true;
            CardSprite[1].SetSprite("movie_card_2");


        }

        if (PlayerPrefs.GetInt("Card3") == 3)
        {
            CardSprite[2].collider.enabled = true;
            CardSprite[2].SetSprite("movie_card_3");



        }
        // Once inactive, Update stops running, so no touches are raycast until the object is
        // activated again.
        this.gameObject.SetActive(false);

    }


    // Update is called once per frame
    void Update()
    {

        // タッチ数を取得
        int nTouchNum = Input.touchCount;

        // 少なくとも一つタッチが
        if (nTouchNum != 0)
        {

            // タッチが終了した.
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                //Rayを当てる
                Ray ray = PictureCamera.ScreenPointToRay(Input.GetTouch(0).position);



                RaycastHit hit;
                // Only the first touch is examined, on the frame it ends; the ray has no length
                // limit and the nearest collider hit decides.
                if (Physics.Raycast(ray, out hit, Mathf.Infinity))
                {

                    // Names are compared exactly, so a renamed picture object no longer opens.
                    if (hit.transform.name == "picture_1")
                    {
                        PictureUp1On();
                    }

                    if (hit.transform.name == "picture_2")
                    {
                        PictureUp2On();
                    }

                    if (hit.transform.name == "picture_3")
                    {
                        PictureUp3On();
                    }


                }
            }

        }



    }

    //図鑑ボタンを押したら
    public void MoviePopUpOn()
    {
        MoviePopUpObj.SetActive(true);
    }

    //図鑑から戻るボタンを押したら
    public void MoviePopUpOff()
    {
        MoviePopUpObj.SetActive(false);

    }

    //写真を押したら
    public void PicturePopUpOn()
    {
        PicturePopUpObj.SetActive(true);
        MovieAllCollider.collider.enabled = true;

    }

    //写真から戻るボタンを押したら
    public void PicturePopUpOff()
    {
        PicturePopUpObj.SetActive(false);

        // Restores the colliders the PictureUpNOn methods turned off, so each picture can be
        // tapped again.
        for (var i = 0; i < PictureObj.Length; i++)
        {
            PictureObj[i].collider.enabled = true;
        }

    }



    public void PictureUpOff()
    {
        PictureUpObj.SetActive(false);
        MovieAllCollider.collider.enabled = false;

        for (var i = 0; i < PictureObj.Length; i++)
        {
            PictureObj[i].SetActive(false);
        }

    }

    public void PictureUp1On()
    {
        PictureUpObj.SetActive(true);
        PictureObj[0].SetActive(true);
        // With its collider off, this picture cannot be hit by further touches while it is
        // enlarged.
        PictureObj[0].collider.enabled = false;

        PicturePopUpObj.SetActive(true);

    }

    public void PictureUp2On()
    {
        PictureUpObj.SetActive(true);
        PictureObj[1].SetActive(true);
        PictureObj[1].collider.enabled = false;

        PicturePopUpObj.SetActive(true);

    }

    public void PictureUp3On()
    {
        PictureUpObj.SetActive(true);
        PictureObj[2].SetActive(true);
        PictureObj[2].collider.enabled = false;

        PicturePopUpObj.SetActive(true);

    }



    //カードゲットした時の処理
    public void CardGetAction()
    {


        // Example: CardGetCnt 2 in PlayerPrefs becomes 3, and key "Card3" is set to 3. Because the
        // cached field is tested, a field of 4 still passes and the count can reach 5 before
        // increments stop.
        if (CardGetCnt <= 4)
        {
            CardGetCnt = PlayerPrefs.GetInt("CardGetCnt");
            CardGetCnt++;
            PlayerPrefs.SetInt("CardGetCnt", CardGetCnt);
            PlayerPrefs.SetInt("Card" + CardGetCnt, CardGetCnt);

        }

        // Checked from the highest card down, so only the newest of the three opens; once Card3 is
        // saved, every later call opens picture 3 again.
        if (PlayerPrefs.GetInt("Card3") == 3)
        {
            CardSprite[2].collider.enabled = true;
            CardSprite[2].SetSprite("movie_card_3");
            PictureUpObj.SetActive(true);
            PictureObj[2].SetActive(true);
            PicturePopUpObj.SetActive(true);

        }
        else if (PlayerPrefs.GetInt("Card2") == 2)
        {

            CardSprite[1].collider.enabled = true;
            CardSprite[1].SetSprite("movie_card_2");
            PictureUpObj.SetActive(true);
            PictureObj[1].SetActive(true);
            PicturePopUpObj.SetActive(true);

        }
        else if (PlayerPrefs.GetInt("Card1") == 1)
        {
            CardSprite[0].collider.enabled = true;
            CardSprite[0].SetSprite("movie_card_1");
            PictureUpObj.SetActive(true);
            PictureObj[0].SetActive(true);
            PicturePopUpObj.SetActive(true);

        }


    }




}
