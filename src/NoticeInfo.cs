/*
 * Loads notices from a web page on Awake and fills the notice rows. When the body is empty, it
 * falls back to the list held in SystemData. Clicking a row number opens the show panel with that
 * notice's title, time and content lines. OnWidgetClick reads the same list that LoadNotices
 * builds, so clicks before loading finishes use the empty initial list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class NoticeInfo : MonoBehaviour {

    public GameObject mNotcieShowPanel;
    public UILabel mTitle;
    public UILabel mTime;
    public UITextList mContent;
    public NoticItem[] mItem;

    List<SystemData.NotifyData> info = new List<SystemData.NotifyData>();

    void Awake()
    {
        StartCoroutine(LoadNotices());
    }

    void Start()
    {

    }

    IEnumerator LoadNotices()
    {
        WWW www = new WWW("http://notice.example/Info/info.html");
        yield return www;
        // The body is a list separated by '-': a status field, a count, then four fields per
        // notice (type, time, title, and content whose lines are split on '#').
        string[] infos = www.text.Split('-');
        // A failed request or an empty body lists the notices already held.
        if(www.text != string.Empty)
        {
            // A status of "2" shows a network warning and stops without filling any rows.
            if(infos[0] == "2")
            {
                if (GameManager.sGameFunctionMgr != null)
                    GameManager.sGameFunctionMgr.Show("您的网络环境异常，请稍候重试", MessageBox.DialogType.OK, null, null);
                yield break;
            }
            int count = 0;
            if (infos.Length > 1)
                int.TryParse(infos[1], out count);
            // Clamps count to the notices actually present; e.g. with 14 fields, (14-2)/4 = 3, so
            // a count of 5 becomes 3 and index i*4+5 stays inside the array.
            int available = Math.Max(0, (infos.Length - 2) / 4);
            if (count < 0)
                count = 0;
            if (count > available)
                count = available;
            info = new List<SystemData.NotifyData>();
            for (int i = 0; i < count; i++)
            {
                SystemData.NotifyData data = new SystemData.NotifyData();
                int type;
                // An unparsable type becomes 0.
                int.TryParse(infos[i * 4 + 2], out type);
                data.Type = type;
                data.strTime = infos[i * 4 + 3];
                data.strTitle = infos[i * 4 + 4];
                data.strContent = infos[i * 4 + 5].Split('#');
                data.ContentCount = data.strContent.Length;
                info.Add(data);
            }

            // Shows only as many rows as mItem holds; rows beyond the notice count keep their
            // current state.
            for (int i = 0; i < info.Count && i < mItem.Length; i++)
            {
                mItem[i].gameObject.SetActive(true);
                mItem[i].UpdateUI(info[i].Type, info[i].strTitle);
            }
        }
        else
        {
            info = GameManager.msSystemData.GetNotifyData();
            for (int i = 0; i < info.Count && i < mItem.Length; i++)
            {
                mItem[i].gameObject.SetActive(true);
                mItem[i].UpdateUI(info[i].Type, info[i].strTitle);
            }
        }
    }

    public void OnWidgetClick(int ID)
    {
        // IDs outside the loaded list are ignored.
        if (ID < 0 || ID >= info.Count)
            return;
        mTitle.text = info[ID].strTitle;
        mTime.text = "发布时间：" + info[ID].strTime;
        mContent.Clear();
        for (int i = 0; i < info[ID].strContent.Length; i++)
        {
            mContent.Add(info[ID].strContent[i]);
        }
        mNotcieShowPanel.SetActive(true);
    }

    public void OnNoticeBack()
    {
        mNotcieShowPanel.SetActive(false);
    }
}
