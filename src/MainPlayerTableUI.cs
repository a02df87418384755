/*
 * Drives the main player's table HUD and registers itself with GameManager.MainPlayer while
 * enabled. It formats the money, game type and stake labels, and opens or hides the tong, hu,
 * result and swap panels on request. Hand changes pass straight to mCardGroupMgr. A click on the
 * out-card button reads the selected card from that manager and then either sends it through
 * MainPlayer.OutCard or shows a message. Reset restores the per-round panel state and decides
 * whether the double button appears.
 */
using UnityEngine;
using Network;
using System.Collections.Generic;

public class MainPlayerTableUI : MonoBehaviour {

	public CoCardGroupManager mCardGroupMgr;
	public TongPanel mSelectTongPanel;
	public HuPanel mHuCardPanel;
	public QingHuPanel mQingHuPanel;
	public SwapTongPanel mSwapTongPanel;
	public LibClickEnableWidget mOutCardButton;
	public UILabel mMoneyLabel;
	public UILabel mGameTypeLabel;
	public UILabel mBaseMoneyLabel;

	public GameObject mDoubleBtn;
	bool IsUseDouble;
	private float money;
	
	public GameObject mHostingPanel;
	public UILabel mPersonalRoomId;
	private uint personalRoomId;

	void Awake () {

		// The button calls back by method name, so renaming OnClickResponse breaks the out-card
		// button.
		mOutCardButton.eventReceiver = gameObject;
		mOutCardButton.functionName = "OnClickResponse";
		
	}
	
	void OnEnable() {
		if(GameManager.MainPlayer != null) {
			GameManager.MainPlayer.SetAvatarPlayerUI(this);
		}
	}
	
	void OnDisable() {
		if(GameManager.MainPlayer != null) {
			GameManager.MainPlayer.SetAvatarPlayerUI(null);
		}
	}

	/// <summary>
	/// Setting true only shows the button while IsUseDouble is false; setting false always hides it.
	/// The setter never writes IsUseDouble.
	/// </summary>
	public bool Double
	{
		get{ return IsUseDouble; }
		set{
			if(value == true)
			{
				if(IsUseDouble == false)
					mDoubleBtn.SetActive(true);
			}
			else
				mDoubleBtn.SetActive(false);

		}
	}
	
	public uint PersonalRoomId {
		get{ return personalRoomId;}
		set{
			personalRoomId = value;
			// The room ID label is shown only in room 106, and nothing here hides it again for
			// other rooms.
			if(GameManager.msRoomData.GetCurrentRoomId() == 106)
			{
				mPersonalRoomId.gameObject.SetActive(true);
				mPersonalRoomId.text = "房间ID号\r\n" + personalRoomId;
				print("id" + value);
			}

		}
	}

	public uint GameMoney
	{
		set{
			// Above 10000 the value is shown in units of ten thousand with one decimal, e.g. 25000
			// becomes "2.5万", and above 100000000 in units of 亿, e.g. "1.5亿". The stored value is
			// reused by TriggleQingHuPanel.
			money = value;
			if(money>100000000)
				mMoneyLabel.text = (money / 100000000).ToString("F1") + "亿";
			else if(money > 10000)
			{
				mMoneyLabel.text = (money / 10000).ToString("F1") + "万";
			}
			else
				mMoneyLabel.text = money.ToString();
		}
	}
	
	public uint GameType
	{
		set
		{
			switch(value)
			{
			case 0: 
				mGameTypeLabel.text = "三精花牌";
				break;
			case 1: 
				mGameTypeLabel.text = "五精花牌";
				break;
			case 2: 
				mGameTypeLabel.text = "单别花牌";
				break;
			case 3: 
				mGameTypeLabel.text = "双别花牌";
				break;
			default: 
				mGameTypeLabel.text = "";
				break;
			}
		}
	}
	
	public uint BaseMoney	
	{
		set
		{
			// Integer division drops the remainder, so 25000 displays as 2万 rather than 2.5万.
			if( value >= 10000)
			{
				mBaseMoneyLabel.text = "倍率: " + (value/10000) + "万";
			}
			else
			{
				mBaseMoneyLabel.text = "倍率: " + value;
			}
		}
	}
	
	public void HideHosting()
	{
		mHostingPanel.SetActive(false);
	}
	
	public void ShowOutCardButton(bool bShow) {
		mOutCardButton.Show(bShow);
		// Showing the out-card button closes the tong and hu choice panels.
		if(bShow) {
			mSelectTongPanel.Hide();
			mHuCardPanel.Hide();
		}
	}
	
	public void TriggleTongPanel(int nCurCard, List<TongCard> listTong, float fShowTime =19.5f) {
		mSwapTongPanel.Hide();
		// Any open swap panel is closed first, and then the tong panel is shown and filled with
		// the current card and tong list.
		mSelectTongPanel.Show(fShowTime);
		mSelectTongPanel.SetGroup(nCurCard, listTong);
	}

	public void TriggleHuPanel(HuCardStruct huStruct, List<TongCard> listTong, float fWaitTime = 19.0f)
	{
		mSwapTongPanel.Hide();
		mHuCardPanel.Show(fWaitTime);
		mHuCardPanel.Reset(huStruct, listTong);
	}
	
	public void TriggleQingHuPanel(QingHu hu) {
		mQingHuPanel.Show();
		// For players holding more than 100000, Random.Range(1, 11) yields 1 to 10 and only 1 or 2
		// pass, so the tip appears about 2 times in 10.
		if(money > 100000)
		{
			int s = UnityEngine.Random.Range(1, 11);
			if(s < 3)
				GameManager.sGameFunctionMgr.Show("您的金币数量大于10万，可以参加\"抢奖券赛\"或\"血战一场\"比赛，奖励更丰厚哦！", 
				                                  MessageBox.DialogType.OK, null);
		}

		mQingHuPanel.ResetData(hu);
	}

	public void TriggleHuangPanel(List<PlayerHuData> playerData) {
		mQingHuPanel.Show();
		mQingHuPanel.ResetData(playerData);
	}
	
	public void ResetCardGroup(List<int>[] CurCardArray) {
		mCardGroupMgr.ResetCardGroup(CurCardArray);
	}
	
	public void ClearGroup() {
		mCardGroupMgr.ClearGroup();
	}
	
	public void RemoveCards(List<int> cards) {
		mCardGroupMgr.RemoveCards(cards);
	}
	
	public void RemoveCard(int card) {
		mCardGroupMgr.RemoveCard(card);
	}
	
	public void OnClickResponse(int id) {
		if(id == 1) {
			int nSelected = mCardGroupMgr.PeekSelectCard();
			// Indices 0 to 109 are sent as the played card and hide the button. 110 and 111 get a
			// refusal message, and any other value, such as -1, asks the player to pick a card.
			if(nSelected > -1 && nSelected < 110) {
				GameManager.MainPlayer.OutCard(nSelected);
				mOutCardButton.Show(false);
			} 
			else if(nSelected == 110 || nSelected == 111)
			{
				GameManager.sGameFunctionMgr.Show(
				                                  "不能打出赖子"            
				                                  , MessageBox.DialogType.OK, null);
			}
			else {
				GameManager.sGameFunctionMgr.Show(
					"请点击选择要出的牌"            
					,MessageBox.DialogType.OK, null);
			}
		}
	}
	
	public void SwapTong()	
	{
		// Builds the swap-tong request with message id 107 and this account's ID, serializes it
		// and sends it through the shared Net instance.
		MSG_CLIENT2CENTER_REQSWAPTONG msg = new MSG_CLIENT2CENTER_REQSWAPTONG();
		msg.mId = 107;
		msg.mAccid = Net.msInstance.GetAccID();
		
		byte[] bytes = msg.ToBytes();
		Net.msInstance.SendMessage(bytes, bytes.Length);
	}

	public void TriggleSwapTongPanel(List<TongCard> listTong, int index)
	{
		mSwapTongPanel.Show();
		mSwapTongPanel.SetGroup(index, listTong);
	}

	public void AddCard(int cardIndex)
	{
		mCardGroupMgr.AddCard(cardIndex);
	}
	
	public void Reset() {
		mCardGroupMgr.Clear();
		mHuCardPanel.Hide();
		mSelectTongPanel.Hide();
		mOutCardButton.Show(false);
		// The double button shows only when the player owns at least one double card and the room
		// is not 105.
		if(GameManager.msPlayerData.GetPlayerInfo().dwNumDoublecard > 0 && GameManager.msRoomData.GetCurrentRoomId() != 105)
		{
			mDoubleBtn.SetActive(true);
		}
		else
		{
			mDoubleBtn.SetActive(false);
		}
	}

	public void Update()
	{
		// Adds each frame's delta time to the stored play time while the main player is in a game.
		if(GameManager.MainPlayer.IsInGame)
			GameManager.msPlayerData.AddGameTime(Time.deltaTime);
	}
	
}
