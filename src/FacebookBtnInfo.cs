/*
 * Holds references to the labels, picture texture and background sprite for one Facebook user
 * entry.
 */
using UnityEngine;

public class FacebookBtnInfo : MonoBehaviour {

    public UILabel uiLabel_UserName;
    public UILabel uiLabel_Score;
    public UILabel uiLabel_Rank;
    public UITexture uiTexture_UserPic;
    public UISlicedSprite uiss_BackGround;
}
