/*
 * Fills the character summary with name, Jingjie, level against its cap, experience progress and
 * two property lists. All of it is rebuilt each time the panel is enabled or Refresh is called.
 * The upgrade button is wired once in Awake to the character panel controller.
 */
using Common;
using Plugins;
using UnityEngine;
using UnityEngine.UI;

public class CharacterPanelPropPanel : PlayerUIBase {
	public CharacterPanelController myCharacterPanelController;
	public Text myNameText;
	public Text myJingjieText;
	public MultiLanguageText myLevelText;
	public Text myExpText;
	public Slider myExpSlider;

	[Header("属性")]
	public Transform myBasePropSlot;
	public Transform myAdditionPropSlot;
	public GameObject myPropPrefab;

	[Header("跳转")]
	public Button myUpgradeBtn;

	private void Awake() {
		myUpgradeBtn.onClick.AddListener(myCharacterPanelController.CharacterUpgrade);
	}

	private void OnEnable() {
		Refresh();
	}

	public void Refresh() {
		var player = MeManager.MainPlayer;

		myNameText.text = player.Name;
		myJingjieText.text = LanguageManager.Instance.GetEnumName(player.Jingjie);

		var jingjieInfo = PlayerJingjieManager.Instance.GetInfo(player.Jingjie);
		myLevelText.Format(MeManager.MainPlayer.Level, jingjieInfo.LevelLimit);

		var nextExp =
			LevelExpManager.Instance.GetLevelUpExp(LevelExpManager.PLAYER_LEVEL_UP_ID,
				player.Level);
		// Experience is held as an item amount. Subtracting the amount GetExp gives for the
		// current level leaves the progress within that level. For example, 1500 held minus 1200
		// with 500 needed shows 300/500.
		var currentExp = player.GetItemAmount(Const.PlayerExpItemId);
		currentExp -= LevelExpManager.Instance.GetExp(LevelExpManager.PLAYER_LEVEL_UP_ID,
			player.Level);
		myExpText.text = $"{currentExp}/{nextExp}";
		myExpSlider.value = currentExp * 1.0f / nextExp;

		UIUtils.DestroyActivedChildren(myBasePropSlot);
		var props = player.CalcProps();
		// i counts rows, so every second row hides its background Image and the list gets
		// alternating stripes.
		var i = 0;
		foreach (var type in PropCfgManager.Instance.GetPropsByCatalog(PropCatalog.Base)) {
			var item = UIUtils.Instantiate(myPropPrefab, myBasePropSlot, false);
			item.SetActive(true);

			var val = BattleFormula.GetRawProp(props, type);
			item.GetComponent<PlayerPropItem>().Init(type, val, -1, true);
			i++;
			if (i % 2 == 0)
				item.GetComponent<Image>().enabled = false;
		}

		UIUtils.DestroyActivedChildren(myAdditionPropSlot);
		// The count restarts at zero so the addition list stripes on its own.
		i = 0;
		foreach (var type in
			PropCfgManager.Instance.GetPropsByCatalog(PropCatalog.Addition)) {
			var item = UIUtils.Instantiate(myPropPrefab, myAdditionPropSlot, false);
			item.SetActive(true);

			var val = BattleFormula.GetRawProp(props, type);
			item.GetComponent<PlayerPropItem>().Init(type, val, -1, true);
			i++;
			if (i % 2 == 0)
				item.GetComponent<Image>().enabled = false;
		}
	}
}
