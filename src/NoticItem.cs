/*
 * Sets a notice row's title and picks its icon sprite by notice type 0 to 3. Any other type keeps
 * the current sprite.
 */
using UnityEngine;

public class NoticItem : MonoBehaviour {

    public UISprite mIcon;
    public UILabel mTitle;

    public void UpdateUI(int type, string title)
    {
        switch(type)
        {
            case 0:
                mIcon.spriteName = "Lg_Noti_data";
                break;
            case 1:
                mIcon.spriteName = "Lg_Noti_new";
                break;
            case 2:
                mIcon.spriteName = "Lg_Noti_active";
                break;
            case 3:
                mIcon.spriteName = "Lg_Noti_maint";
                break;
            default:
                break;
        }
        mTitle.text = title;
    }
}
