// Stand-in for the Unity player running the built game: it does Unity's part and no more.
// Scenes are not written: each scene below names the root scripts the code needs, made from blank placeholder prefabs,
// with the inspector values a scene file would hold. It runs the frame loop (30 frames a second of game time, paced
// loosely to real time; typed by hand, also while the player types) and stands in for the screen and the touch device: it prints the active UI as text and takes
// typed commands from standard input. The log goes to standard error.
//   dotnet run --project stubs/UnityPlayer [-- --device <id>] [--port <n>]
//   (--device: SystemInfo.deviceUniqueIdentifier; --port: the server's port in the client's setting, ChannelManager)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Common;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityPlayer
{
    public class Player
    {
        const string Help = "commands: list | click <path> | drag <path> <dx> <dy> <seconds> | touch <x> <y> <z> | wait <seconds> | quit";
        const int FramesPerSecond = 30;

        readonly List<GameObject> myRoots = new List<GameObject>();
        readonly Dictionary<string, AudioClip> myClips = new Dictionary<string, AudioClip>();

        public static void Main(string[] args)
        {
            int device = Array.IndexOf(args, "--device");
            if (device >= 0)
            {
                SystemInfo.deviceUniqueIdentifier = args[device + 1];
            }
            int port = Array.IndexOf(args, "--port");
            if (port >= 0)
            {
                ChannelManager.Instance.myCurrentServer.port = int.Parse(args[port + 1]);
            }
            TextWriter screen = Console.Out;
            Console.SetOut(Console.Error);
            new Player().Run(Console.In, screen, !Console.IsInputRedirected);
        }

        public Player()
        {
            SceneManager.Scenes["Splash"] = () =>
            {
                if (GameObject.Find("Console") == null) // the boot object lives across scenes; a test process has booted it already
                {
                    Root<ConsoleInitProc>(null, true, "Console");
                }
                Root<MySceneManager>(m =>
                {
                    m.myTargetScene = "Login";
                    m.myMainScene = "Map";
                });
                Root<MyNetworkDriver>(null, true);
                Root<ReconnectProc>(null, true);
                Root<GlobalColors>(null, true);
                Root<GlobalQualityImage>(null, true);
                Root<ItemIconManager>(m =>
                {
                    m.myDefPrefab = Template("ItemIcon");
                    m.myDefAwardPrefab = Template("ItemAwardIcon");
                }, true);
                if (SoundManager.Instance == null) // as the boot object: a test process may hold one already
                {
                    Root<SoundManager>(null, true);
                }
                Root<BgmManager>(null, true);
                Root<SplashSceneProc>();
                Bgm();
            };
            SceneManager.Scenes["Login"] = () =>
            {
                Root<WindowManager>(null, false, "UIRoot");
                Root<LoginProc>();
                Root<LoginPanel>();
                Bgm();
            };
            SceneManager.Scenes["Map"] = () =>
            {
                Root<WindowManager>(null, false, "UIRoot");
                Root<ItemNewMarkManager>();
                Root<MapCameraManager>(m =>
                {
                    Add<Camera>(m.gameObject);
                    if (m.myCameraTypes.Count == 0)
                    {
                        m.myCameraTypes.AddRange(new[] { MapCameraManager.CameraType.Free, MapCameraManager.CameraType.Explore });
                        m.myCameraControllers.Add(Part<FreeCameraController>(m.transform).gameObject);
                        m.myCameraControllers.Add(Part<FixCameraController>(m.transform).gameObject);
                    }
                });
                Root<MainPanel>(p =>
                {
                    p.myWorldBtn.myMapType = MapType.World;
                    Add<Text>(Add<AchievementRedDotItem>(p.myAchievementTab.gameObject).myRedDotObj).text = "●"; // the red dot
                    p.mySecretAreaBtn.myLimitText.transform.SetParent(p.mySecretAreaBtn.myLimitObj.transform, false); // the level limits
                    p.myDemonBattlefieldBtn.myLimitText.transform.SetParent(p.myDemonBattlefieldBtn.myLimitObj.transform, false);
                });
                Root<PlayerLevelUpEffectHandle>();
                // the map's touch input, joystick and heads-up views (the world's stage names fade with the flight height; the
                // home's UI hides while its furniture is edited); the map itself, listed after the UI
                Root<MapTouchInput>();
                JoyStickMoveMsg joyStick = Root<JoyStickMoveMsg>();
                Root<MapControlManager>();
                Root<StageUIManager>();
                Root<GameTimeUI>();
                EntityNameUIManager names = Root<EntityNameUIManager>(m =>
                {
                    // the label's parts under the part that follows the entity, in the group that fades them
                    EntityNameUI label = (m.myDefPrefab = Template("EntityNameUI")).GetComponent<EntityNameUI>();
                    foreach (Component part in new Component[] { label.myText, label.myLevelText, label.myColoredImage, label.myBtn })
                    {
                        part.transform.SetParent(label.myAttach.transform, false);
                    }
                    label.myAttach.transform.SetParent(label.myCanvasGroup.transform, false);
                });
                if (MeManager.Instance.CurrentMap.Info.MapType == MapType.World)
                {
                    names.gameObject.AddComponent<StageNameUIHandler>();
                }
                else
                {
                    Root<HomeUIRoot>().myUIList.AddRange(new[] { GameObject.Find("MainPanel"), joyStick.gameObject });
                }
                Root<MapRoot>();
                Bgm();
            };
            Battle("Battle", 2001);
            Battle("BattleSecretArea", 2002);
            Battle("BattleDemon", 2003);
            Battle("BattleWorld", 2004, false);
        }

        // A battle scene: GameRoot with the container of its game class; a stage's battle (not a world stage's) also shows
        // the stage's name, fast-forward and the next stage.
        void Battle(string scene, int classId, bool stage = true)
        {
            SceneManager.Scenes[scene] = () =>
            {
                Root<WindowManager>(null, false, "UIRoot");
                Root<GameRoot>(g =>
                {
                    if (g.myContainers.Count == 0)
                    {
                        g.myContainers.Add(Part<MyContainer>(g.transform));
                        g.myContainers[0].gameObject.SetActive(false);
                    }
                    g.myClassIds = new List<int> { classId };
                });
                Root<GamePlayManager>();
                if (stage)
                {
                    Root<GameCurrentStageText>(t => t.myText.text = "{0}");
                }
                Root<GameRoundUI>(u => u.myIconPrefab = Template("GameRoundCharacterIcon"));
                Root<MeSkillListUI>(u =>
                {
                    GameSkillIcon icon = Template("GameSkillIcon").GetComponent<GameSkillIcon>();
                    icon.myCdText.transform.SetParent(icon.myCdObj.transform, false); // the cooldown shows with its object
                    u.mySkillListUI.myIconPrefab = icon.gameObject;
                });
                Root<GameSpeedUI>();
                if (stage)
                {
                    Root<GameFastforwardBtn>();
                }
                // the end UI: the win panel (the awards, the next stage, leave) and the lose panel (leave), hidden until the end
                GameEndUI end = Root<GameEndUI>(u =>
                {
                    if (u.myWinEffect.GetComponent<GameAwardPanel>() == null)
                    {
                        GameAwardPanel win = Part<GameAwardPanel>(u.transform);
                        win.myEndUI.gameObject.SetActive(false); // the placeholder's blank one
                        win.myEndUI = u;
                        win.myLevelText.text = "Lv.{0}/{1}";
                        win.myExpText.gameObject.SetActive(false);
                        win.myLevelUpGo.SetActive(false);
                        Part<GameBattleNextStageBtn>(win.transform);
                        Part<LeaveGameBtn>(win.transform);
                        u.myWinEffect = win.gameObject;
                        u.myLoseEffect = Part<LeaveGameBtn>(Part<GameLosePanel>(u.transform).transform).transform.parent.gameObject;
                        u.myWinEffect.SetActive(false);
                        u.myLoseEffect.SetActive(false);
                    }
                });
                end.GetComponentInChildren<GameBattleNextStageBtn>(true).gameObject.SetActive(stage);
                Bgm();
            };
        }

        // The scene's music: a UIBgm with the scene's blank clip (looped, faded), played as the scene starts.
        void Bgm()
        {
            string scene = SceneManager.GetActiveScene().name;
            if (!myClips.TryGetValue(scene, out AudioClip clip))
            {
                myClips[scene] = clip = new AudioClip { name = scene };
            }
            Root<UIBgm>(b =>
            {
                b.myClip = clip;
                b.myLoop = true;
                b.myFadeoutTime = b.myFadeinTime = 0.5f;
            }).Play();
        }

        // The entity prefabs (Resources/Entity/{classId}) that MyContainer loads: MyEntity and the My* view of each component of the EC prototype.
        static void EntityPrefabs()
        {
            foreach (string file in JsonUtils.FromJson<List<string>>(Resources.Load<TextAsset>("Config/EC/json_files").text))
            {
                int classId = int.Parse(Path.GetFileNameWithoutExtension(file));
                GameObject prefab = ResourceManager.Instance.LoadPrefab(ResourceManager.ENTITY_PATH + classId);
                if (prefab.GetComponent<MyEntity>() != null)
                {
                    continue;
                }
                prefab.AddComponent<MyEntity>();
                foreach (EcComponent component in EntityManager.Instance.GetPrefab(classId).ComponentList)
                {
                    Type type = MyComponentTypeManager.Instance.GetMyComponentType(component.GetType());
                    if (type != null)
                    {
                        Add(prefab, type, true);
                    }
                }
                // a world stage shows its name label, faded in flight and clicked on the ground; a stage state pops the stage window.
                // The world's ground, its stages and the furniture take the map's touches, at their size. The map character walks with its move agent
                if (prefab.GetComponent<MyWorldStage>() is MyWorldStage stage)
                {
                    Add<EntityNameCfg>(prefab);
                    stage.myLandStage = true;
                    stage.myStateCfgs = EntityManager.Instance.GetPrefab<WorldStageComponent>(classId).Info.StateInfos.Select(s => new MyWorldStage.StageStateCfg
                    {
                        myUIName = s.Behaviour.CompType == StageComponentType.BehStage ? WindowName.STAGE_STAGE_UI : null
                    }).ToList();
                    Collider(prefab, new Vector3(2, 2, 2));
                }
                if (prefab.GetComponent<MyWorld>() != null)
                {
                    Collider(prefab, new Vector3(1000, 0, 1000));
                }
                if (prefab.GetComponent<MyHomeFurniture>() != null)
                {
                    Collider(prefab, EntityManager.Instance.GetPrefab<HomeFurnitureComponent>(classId).Info.Size * Const.EditorGridSize);
                }
                if (prefab.GetComponent<MyMapCharacter>() != null)
                {
                    Add(prefab, typeof(AnimationController), true);
                    Add<MoveAgent>(prefab);
                }
                if (prefab.GetComponent<MyActionWorldLand>() is MyActionWorldLand land)
                {
                    Add<MyPlayable>(land.myLandEffect).myDuration = 0.5f; // the landing plays for half a second
                }
                // a battle character turns its model (a child) with its move agent
                if (prefab.GetComponent<MyGameCharacter>() != null)
                {
                    Add(prefab, typeof(MoveAgent), true);
                }
            }
        }

        // A box collider on the layer of the map's touches (MapTouchInput), centred on the object.
        static void Collider(GameObject prefab, Vector3 size)
        {
            prefab.layer = LayerMask.NameToLayer(Const.WORLD_STAGE_CLICK_MASK);
            Add<BoxCollider>(prefab).size = size;
        }

        // What the window prefabs (Resources/UI/{name}) hold beyond the blank parts: references to their own parts,
        // the templates of their list items, the components the code finds beside a part.
        static void WindowPrefabs()
        {
            foreach (string window in Windows)
            {
                Wire(Resources.Load<GameObject>(WindowManager.PATH + window));
            }
            GameObject prop = Template("PlayerPropItem", typeof(Image));
            Set<CharacterPanelPropPanel>(p =>
            {
                p.myPropPrefab = prop;
                p.myLevelText.text = "Lv.{0}/{1}";
            });
            Set<CharacterUpgradePanel>(p =>
            {
                p.myJingjieUpPropPrefab = prop;
                Add<MultiLanguageText>(p.myLevelNotEnoughObj).myKey = "CharacterUpgradePanel.LevelNotEnough";
                p.myMaterialPrefab = Template("CharacterUpgradePanelMaterialItem");
                p.myJingjieLevelText.text = "Lv.{0}/{1}";
                p.myJingjieUnlockLevelText.text = "Lv.{0}";
            });
            Set<CharacterPanel>(p =>
            {
                Add<ItemTypesToggle>(p.myMainSkillPanel.gameObject).myTypes = new List<ItemType> { ItemType.MainSkill };
                Add<ItemTypesToggle>(p.myActiveSkillPanel.gameObject).myTypes = new List<ItemType> { ItemType.ActiveSkill };
            });
            Set<StageListPanel>(p =>
            {
                p.myAwardPrefab = Template("ItemIcon");
                for (int chapter = p.myChapterObjs.Count + 1; StageMainManager.Instance.GetInfosByChapter(chapter) != null; chapter++)
                {
                    StageListPanelChapter part = Part<StageListPanelChapter>(p.transform);
                    foreach (StagePartInfoMain stage in StageMainManager.Instance.GetInfosByChapter(chapter).Where(s => s.KeyPoint))
                    {
                        part.myKeyPoints.Add(Add<ConditionColor>(Part<StageListPanelItem>(part.transform).gameObject).gameObject);
                    }
                    p.myChapterObjs.Add(part.gameObject);
                }
            });
            Set<MergePanel>(p =>
            {
                Add<Toggle>(p.myCenterItem.gameObject);
                p.myListPanel.gameObject.SetActive(false);
                p.myDetailPanel.gameObject.SetActive(false);
                MergePanelDetailPanel d = p.myDetailPanel;
                d.myMergeCountText.text = d.myJingjieLimitText.text = "{0}";
                d.myJingjieLimitText.transform.SetParent(d.myLimitGo.transform, false);
                d.myMergeBtn.transform.SetParent(d.myMergeGo.transform, false);
                d.myMinCountText.transform.SetParent(d.mySlider.transform, false);
                d.myMaxCountText.transform.SetParent(d.mySlider.transform, false);
            });
            Set<MergePanelMergeListPanel>(p =>
            {
                if (p.myItemPrefab.GetComponent<MergePanelMergeListItem>() == null)
                {
                    p.myItemPrefab = SlotTemplate(p.mySlot, "MergePanelMergeListItem", typeof(Toggle), typeof(Animator), typeof(ItemIcon));
                    Tab(p.myGroup, "myAllTab", new List<ItemType> { ItemType.ALL });
                }
            });
            Set<EquipSplitPanelListPanel>(p => p.myEquipItemPrefab = Template("EquipSplitPanelListPanelItem", typeof(Toggle)));
            Set<EquipSplitPanelDetailPanel>(p => p.myItemPrefab = Template("PlayerSubmitItem", typeof(Button)));
            Set<AchievementPanel>(p => p.myAchievementPrefab = Template("AchievementPanelItem", typeof(ConditionObj), typeof(ConditionColor)));
            // the stage windows: the stage info's battle and mop-up parts under the objects that show them; the mop-up's result
            // items; the picture's content and stage page (the current picture's mark, with the enter button, on the content), their
            // icons apart for the pictures and stages that are the player's and those that are not
            Set<StageInfoPanel>(p =>
            {
                p.myBattleBtn.transform.SetParent(p.myBattleObj.transform, false);
                foreach (Component part in new Component[] { p.myMopUpBtn, p.myMuAddBtn, p.myMuMinusBtn, p.myMuCountText, p.myCostText })
                {
                    part.transform.SetParent(p.myMopUpObj.transform, false);
                }
                p.myCostText.text = "{0}";
            });
            Set<MopUpResultPanel>(p => p.myResultPrefab = Template("MopUpResultItem"));
            Set<StageStageUI>(u => Add(u.gameObject, typeof(StageDialog), true));
            Set<PicturePanel>(p =>
            {
                if (p.myDeActiveIconPrefab.GetComponent<PictureIcon>() == null)
                {
                    p.myActiveIconPrefab = Template("PictureIcon");
                    p.myDeActiveIconPrefab = DeActive(p.transform, "PictureIcon");
                    p.myStagePanel.myActiveIconPrefab = Template("PictureStageIcon");
                    p.myStagePanel.myDeActiveIconPrefab = DeActive(p.myStagePanel.transform, "PictureStageIcon");
                }
                p.mySlot.SetParent(p.myPictureContent.transform, false);
                p.myCurrentObj.transform.SetParent(p.myPictureContent.transform, false);
                p.myEnterBtn.transform.SetParent(p.myCurrentObj.transform, false);
                p.myStagePanel.transform.SetParent(p.myStageContent.transform, false);
                p.myExitBtn.transform.SetParent(p.myStageContent.transform, false);
                p.myStageContent.SetActive(false);
            });
            // the secret areas: a tab per element (its StringParam), the layer items, the detail hidden until a layer is chosen;
            // the demon battlefield: its layer items, whose battle button and awards show on their battle object
            Set<StageSecretAreaListPanel>(p =>
            {
                if (p.myGroup.myGroup.transform.childCount == 0)
                {
                    foreach (ElementType type in Enum.GetValues(typeof(ElementType)).Cast<ElementType>().Where(t => StageSecretAreaManager.Instance.GetInfosByElementType(t) != null))
                    {
                        Toggle<StringParam>(p.myGroup, "my" + type + "Tab").Param = type.ToString();
                    }
                }
                p.myItemPrefab = Template("StageSecretAreaListPanelItem");
                Add<ScrollRectEnsureVisible>(p.myScrollRect.gameObject);
                p.myDetailPanel.gameObject.SetActive(false);
                p.myDetailPanel.myCostText.text = p.myDetailPanel.myRecommendLevelText.text = "{0}";
            });
            Set<StageDemonBattlefieldPanel>(p =>
            {
                StageDemonBattlefieldPanelItem item = Template("StageDemonBattlefieldPanelItem").GetComponent<StageDemonBattlefieldPanelItem>();
                item.myBtn.transform.SetParent(item.myBattleObj.transform, false);
                item.myRewardSlot.SetParent(item.myBattleObj.transform, false);
                p.myPrefab = item.gameObject;
                Add<ScrollRectEnsureVisible>(p.myScrollRect.gameObject);
            });
            // the bag's tabs by item type, the item info's 'where to get' items, the diamonds in the gacha, the dialogs' close buttons
            Set<PlayerBagPanel>(p =>
            {
                if (p.myItemPrefab.GetComponent<PlayerBagPanelItem>() == null)
                {
                    p.myItemPrefab = SlotTemplate(p.mySlot, "PlayerBagPanelItem", typeof(Toggle), typeof(Animator), typeof(UIToggleAnimator));
                    p.mySkillMergeBtn.gameObject.SetActive(false);
                    Add<SkillCanMergeRedDotItem>(p.mySkillMergeBtn.gameObject);
                    Tab(p.myToggle, "myItemTab", Enum.GetValues(typeof(ItemType)).Cast<ItemType>().Where(t => t > ItemType.Money && t < ItemType.ALL)
                        .Except(Const.EquipTypes).Except(Const.SkillTypes).Except(Const.SkillPieceTypes).ToList());
                    Tab(p.myToggle, "myEquipTab", Const.EquipTypes);
                    Tab(p.myToggle, "mySkillTab", Const.SkillTypes.Concat(Const.SkillPieceTypes).ToList());
                }
            });
            Set<ItemInfoDialog>(p => p.myGetPrefab = Template("ItemInfoDialogItem"));
            Set<UpgradeConfirmDialog>(p => p.myPropItemPrefab = prop);
            Set<LevelUpConfirmDialog>(p => p.myPropItemPrefab = prop);
            Set<GachaPanel>(p =>
            {
                p.mySkipBtn.gameObject.SetActive(false);
                if (p.GetComponentInChildren<MePlayerItemUI>(true) == null)
                {
                    MePlayerItemUI diamonds = Part<MePlayerItemUI>(p.transform);
                    diamonds.name = "myDiamondUI";
                    diamonds.ClassId = Const.DiamonId;
                    diamonds.myRankBg = null;
                }
            });
            foreach (string dialog in new[] { WindowName.PLAYER_BAG_PANEL, WindowName.ITEM_INFO_DIALOG, WindowName.ITEM_AWARD_DIALOG, WindowName.UPGRADE_CONFIRM_DIALOG, WindowName.LEVEL_UP_CONFIRM_DIALOG,
                WindowName.EQUIP_UPGRADE_CONFIRM_DIALOG, WindowName.EQUIP_REFINE_CONFIRM_DIALOG, WindowName.SKILL_RANK_UP_CONFIRM_DIALOG, WindowName.SKILL_MERGE_CONFIRM_DIALOG,
                WindowName.STAGE_INFO_PANEL, WindowName.MOP_UP_RESULT_PANEL, WindowName.STAGE_SECRET_AREA_PANEL, WindowName.STAGE_DEMON_BATTLEFIELD_PANEL, WindowName.STAGE_STAGE_UI })
            {
                Transform window = Resources.Load<GameObject>(WindowManager.PATH + dialog).transform;
                if (window.GetComponentInChildren<CommonBackBtn>(true) == null)
                {
                    Part<CommonBackBtn>(window).name = "myCloseBtn";
                }
            }
            Set<CommonBackBtn>(b =>
            {
                b.myBackObj.SetActive(false);
                b.myReturnObj.SetActive(false);
            });
            // the home editor: its editor (whose marks are sprites, over the home's editable area), the hint that a place is taken,
            // its item (the first child of the item slot), a tab a furniture type
            Set<PlayerHomeEditorPanel>(p =>
            {
                if (p.myTypesList.Count == 0)
                {
                    PlayerHomeEditor editor = Template("PlayerHomeEditor").GetComponent<PlayerHomeEditor>();
                    foreach (Component made in new Component[] { p.myHomeEditor, editor.myEditorPanel }) // the panel makes its editor and sets both
                    {
                        made.gameObject.SetActive(false);
                        Object.Destroy(made.gameObject);
                    }
                    editor.myEditorPanel = null;
                    Add<SpriteRenderer>(editor.myMovingBg);
                    Add<SpriteRenderer>(editor.myMovingGo.gameObject);
                    editor.myBgSize = new Vector2(16, 4);
                    Add<Text>(p.myCannotSaveHint).text = "家具重叠，不能保存";
                    p.myCannotSaveHint.SetActive(false);
                    p.myHomeEditorPrefab = editor.gameObject;
                    p.myItemPrefab = Part<PlayerHomeEditorItem>(p.myItemSlot).gameObject;
                    foreach (HomeFurnitureType type in Enum.GetValues(typeof(HomeFurnitureType)).Cast<HomeFurnitureType>().Where(t => HomeFurnitureManager.Instance.GetInfosByType(t) != null))
                    {
                        GameObject tab = new GameObject("my" + type + "Tab");
                        tab.transform.SetParent(p.transform, false);
                        p.myTypesButtonList.Add(Add<Button>(tab));
                        p.myTypesList.Add(type);
                    }
                }
            });
            // the character window's equipment and skills: its pages hidden but the first; the tabs; a slot per equip pos and skill
            // slot; the lists whose items toggle; the skill and equip panels show the window's one detail panel
            Set<CharacterPanelController>(c =>
            {
                foreach (Component page in new Component[] { c.myCharacterUpgradePanel, c.myChangeSkillPanel, c.mySkillUpgradePanel, c.myChangeEquipPanel, c.myEquipUpgradePanel })
                {
                    page.gameObject.SetActive(false);
                }
            });
            Set<CharacterPanel>(p =>
            {
                if (p.myEquipPanel.myEquipInfoList.Count > 0)
                {
                    return;
                }
                Tabs(p.myTabPanel, "Prop", "MainSkill", "ActiveSkill", "Equip");
                foreach (Component part in new Component[] { p.myMainSkillPanel, p.myActiveSkillPanel, p.mySkillDetailPanel, p.myEquipPanel, p.myEquipDetailPanel,
                    p.myEquipDetailPanel.myConfirmBtn, p.myEquipDetailPanel.myTakeOffBtn, p.mySkillDetailPanel.myConfirmBtn, p.mySkillDetailPanel.myTakeOffBtn })
                {
                    part.gameObject.SetActive(false);
                }
                Share(ref p.myEquipPanel.myEquipDetailPanel, p.myEquipDetailPanel);
                p.myEquipPanel.myToggleGroup.myGroup.allowSwitchOff = true;
                foreach (EquipPos pos in EquipManager.Instance.EquipPos2EquipTypeList.Keys)
                {
                    CharacterPanelEquipItem item = Toggle<CharacterPanelEquipItem>(p.myEquipPanel.myToggleGroup, pos.ToString());
                    Add<ItemTypeObj>(item.myItemIcon.gameObject);
                    p.myEquipPanel.myEquipInfoList.Add(new CharacterPanelEquipPanel.EquipInfo
                    {
                        Item = item, EquipPos = pos, ReplaceRedDotItem = RedDot<EquipPanelRedDotItem>(item, pos), UpgradeRedDotItem = RedDot<EquipPanelCanLevelUpRedDotItem>(item, pos)
                    });
                }
                foreach (CharacterPanelSkillPanel skills in new[] { p.myMainSkillPanel, p.myActiveSkillPanel })
                {
                    Share(ref skills.mySkillDetailPanel, p.mySkillDetailPanel);
                    skills.myToggleGroup.myGroup.allowSwitchOff = true;
                    for (int slot = 0; slot < Formula.CalcPlayerSkillSlotsCount(skills.SkillKinds[0]); slot++)
                    {
                        CharacterPanelSkillItem item = Toggle<CharacterPanelSkillItem>(skills.myToggleGroup, skills.SkillKinds[0].ToString() + slot);
                        Add<ItemTypeObj>(item.myItemIcon.gameObject);
                        skills.mySkillInfoList.Add(new CharacterPanelSkillPanel.SkillInfo { Item = item, SkillKind = skills.SkillKinds[0] });
                    }
                }
            });
            Set<CharacterPanelChangeEquipPanel>(p =>
            {
                Add<ItemTypeObj>(p.myCenterItem.gameObject);
                Add<ConditionObj>(p.myEquipDetailPanel.myConfirmBtn.gameObject);
                p.myEquipDetailPanel.myReplaceBtn.gameObject.SetActive(false);
                p.myEquipDetailPanel.myLevelUpBtn.gameObject.SetActive(false);
                if (p.myEquipListPanel.myEquipItemPrefab.GetComponent<CharacterPanelEquipListPanelItem>() == null)
                {
                    p.myEquipListPanel.myEquipItemPrefab = ToggleList(p.myEquipListPanel.myEquipSlot, ref p.myEquipListPanel.myToggleGroup, "CharacterPanelEquipListPanelItem");
                }
            });
            Set<CharacterPanelChangeSkillPanel>(p =>
            {
                Add<ItemTypeObj>(p.myCenterItem.gameObject);
                Add<ConditionObj>(p.mySkillDetailPanel.myConfirmBtn.gameObject);
                p.mySkillDetailPanel.myReplaceBtn.gameObject.SetActive(false);
                p.mySkillDetailPanel.myLevelUpBtn.gameObject.SetActive(false);
                if (p.mySkillListPanel.mySkillItemPrefab.GetComponent<CharacterPanelSkillListPanelItem>() == null)
                {
                    p.mySkillListPanel.mySkillItemPrefab = ToggleList(p.mySkillListPanel.mySkillSlot, ref p.mySkillListPanel.myToggleGroup, "CharacterPanelSkillListPanelItem");
                }
            });
            Set<CharacterPanelEquipDetailPanel>(p => p.myLevel.text = "Lv.{0}/{1}");
            Set<CharacterPanelSkillDetailPanel>(p => p.myLevel.text = "Lv.{0}");
            Set<EquipPanel>(p =>
            {
                Tabs(p.myTabPanel, "Upgrade", "Refine");
                p.myLevelUpPanel.myMaterialPrefab = Template("EquipPanelLevelUpPanelMaterialItem");
                p.myLevelUpPanel.myEquipLevelText.text = "Lv.{0}";
                EquipPanelUpgradePanel u = p.myUpgradePanel;
                u.myItemPrefab = Template("EquipPanelUpgradePanelMaterialItem");
                u.myUpgradeLevelText.text = "Lv.{0}/{1}";
                u.myUpgradeUnlockLevelText.text = "进阶后等级上限{0}";
                u.myJingjieLimitText.text = "{0}境界可进阶";
                u.myUpgradeBtn.transform.SetParent(u.myCanUpgradeObj.transform, false);
                u.myJingjieLimitText.transform.SetParent(u.myJingjieLimitObj.transform, false);
                EquipPanelRefinePanel r = p.myRefinePanel;
                r.myRefineSubmitItemPrefab = Template("EquipPanelRefinePanelMaterialItem", typeof(Toggle));
                r.myRandomRefinePropCountText.text = "洗练{0}次";
                if (r.myRefineGos.Count == 0)
                {
                    r.myRefineGos.AddRange(new[] { r.myRandomRefinePropCountText.gameObject, r.myRefineSubmitItemSlot.gameObject, r.myRefineCostMoneyText.gameObject, r.myRefineBtn.gameObject });
                    MultiLanguageText cannot = Part<MultiLanguageText>(r.transform);
                    cannot.name = "myCannotRefineText";
                    cannot.myKey = "PLAYER_EQUIP_CAN_NOT_REFINE";
                    r.myCannotRefineGos.Add(cannot.gameObject);
                }
            });
            Set<EquipUpgradeConfirmDialog>(d => Add(d.gameObject, typeof(EquipPanelPropPanel), true));
            Set<EquipRefineConfirmDialog>(d => d.myPropItem = prop);
            Set<EquipPanelPropPanel>(p =>
            {
                while (p.myRefinePropItems.Count < 3)
                {
                    p.myRefinePropItems.Add(Part<PlayerPropItem>(p.transform));
                }
            });
            Set<SkillPanelPropPanel>(p =>
            {
                while (p.myPropItems.Count < 3)
                {
                    p.myPropItems.Add(Part<PlayerPropItem>(p.transform));
                }
            });
            Set<PlayerPropItem>(p =>
            {
                p.myPropValueFromText.transform.SetParent(p.myPropPreviewObj.transform, false);
                p.myPropValueToText.transform.SetParent(p.myPropPreviewObj.transform, false);
            });
            Set<SkillPanel>(p =>
            {
                Tabs(p.myTabPanel, "LevelUp", "RankUp");
                if (p.myGanwuObj.transform.childCount == 0)
                {
                    MePlayerItemUI ganwu = Part<MePlayerItemUI>(p.myGanwuObj.transform);
                    ganwu.name = "myGanwuUI";
                    ganwu.ClassId = Const.GanwuId;
                    Part<MultiLanguageText>(p.LevelUpPanel.myJingjieLimitGo.transform).text = "{0}境界可继续升级";
                }
                p.LevelUpPanel.myLevelUpBtn.transform.SetParent(p.LevelUpPanel.myCanLevelUpGo.transform, false);
            });
            Set<SkillPanelRankUpPanel>(p =>
            {
                if (p.myRankMaxHideGos.Count == 0) // the next rank's parts, hidden at the last rank
                {
                    p.myRankMaxHideGos.AddRange(new[] { p.myNextRankText.gameObject, p.mySkillPiece.gameObject });
                }
            });
            // the bagualu's tabs show the merge or the split panel
            Set<BagualuPanel>(p =>
            {
                Tabs(p.myTabPanel, "Merge", "Split");
                p.myTabPanel.GetToggleByType(CommonTabPanelToggle.CommonTabPanelToggleType.Merge, true).GetComponent<UIToggle>().myTarget = p.myMergePanel.gameObject;
                p.myTabPanel.GetToggleByType(CommonTabPanelToggle.CommonTabPanelToggleType.Split, true).GetComponent<UIToggle>().myTarget = p.myEquipSplitPanel.gameObject;
                p.myEquipSplitPanel.gameObject.SetActive(false);
                p.myEquipSplitPanel.myListPanel.gameObject.SetActive(false);
                p.myEquipSplitPanel.myDetailPanel.mySelectedCountText.text = "已选{0}件";
            });
            AudioClip click = new AudioClip { name = "Click" };
            Set<Button>(b => Add<UIClickSound>(b.gameObject).myClip = click); // the buttons' click sound
            Set<RedDotItemBase>(r =>
            {
                if (r.myRedDotObj != null)
                {
                    Add<Text>(r.myRedDotObj).text = "●";
                }
            });
        }

        // An equip pos's red dot, a part of its slot.
        static T RedDot<T>(Component slot, EquipPos pos) where T : RedDotItemBase
        {
            GameObject go = new GameObject(typeof(T).Name);
            go.transform.SetParent(slot.transform, false);
            Add<EquipPosToggle>(go).myEquipPos = new List<EquipPos> { pos };
            return Add<T>(go);
        }

        // A toggle of a UIToggleGroup, as the prefab holds it: a part under the group's ToggleGroup, in that group.
        static T Toggle<T>(UIToggleGroup group, string name) where T : Component
        {
            T part = Part<T>(group.myGroup.transform);
            part.name = name;
            Add<UIToggle>(part.gameObject).group = group.myGroup;
            return part;
        }

        // The tabs of a CommonTabPanel, by toggle type; the first one on.
        static void Tabs(CommonTabPanel panel, params string[] types)
        {
            if (panel.myToggleGroup.myGroup.transform.childCount == 0)
            {
                foreach (string type in types)
                {
                    Toggle<CommonTabPanelToggle>(panel.myToggleGroup, type).myToggleType = (CommonTabPanelToggle.CommonTabPanelToggleType)Enum.Parse(typeof(CommonTabPanelToggle.CommonTabPanelToggleType), type);
                }
                panel.myToggleGroup.myGroup.GetComponentInChildren<Toggle>(true).isOn = true;
            }
        }

        // A list whose items toggle: the UIToggleGroup on its slot, over the slot's ToggleGroup; the item template kept in the slot.
        static GameObject ToggleList(Transform slot, ref UIToggleGroup group, string name)
        {
            Share(ref group, Add<UIToggleGroup>(slot.gameObject));
            GameObject template = SlotTemplate(slot, name, typeof(UIToggle));
            group.myGroup = slot.GetComponent<ToggleGroup>();
            return template;
        }

        // A part's reference to another part of the prefab, in place of its blank one.
        static void Share<T>(ref T field, T part) where T : Component
        {
            if (field != part)
            {
                field.gameObject.SetActive(false);
                Object.Destroy(field.gameObject);
                field = part;
            }
        }

        // A part's reference to the panel that holds it, which the blank placeholder leaves empty.
        static void Wire(GameObject prefab)
        {
            foreach (MonoBehaviour part in prefab.GetComponentsInChildren<MonoBehaviour>(true))
            {
                foreach (FieldInfo f in part.GetType().GetFields().Where(f => typeof(Component).IsAssignableFrom(f.FieldType) && f.GetValue(part) == null))
                {
                    for (Transform t = part.transform; t != null && f.GetValue(part) == null; t = t.parent)
                    {
                        f.SetValue(part, t.GetComponents<Component>().FirstOrDefault(f.FieldType.IsInstanceOfType));
                    }
                }
            }
        }

        // The window prefabs: each name of WindowName.
        static IEnumerable<string> Windows => typeof(WindowName).GetFields().Select(f => (string)f.GetValue(null));

        // Sets values on each part of that type in the windows.
        static void Set<T>(Action<T> values) where T : Component
        {
            foreach (string window in Windows)
            {
                foreach (T part in Resources.Load<GameObject>(WindowManager.PATH + window).GetComponentsInChildren<T>(true))
                {
                    values(part);
                }
            }
        }

        // A list item template: the placeholder prefab of the item's script, with the components the code finds beside it.
        static GameObject Template(string name, params Type[] companions)
        {
            GameObject template = Resources.Load<GameObject>(name);
            foreach (Type type in companions)
            {
                Add(template, type);
            }
            return template;
        }

        // A list item template kept inactive in its slot, its Toggle in the slot's ToggleGroup.
        static GameObject SlotTemplate(Transform slot, string name, params Type[] companions)
        {
            GameObject template = Object.Instantiate(Template(name, companions), slot);
            template.name = name;
            template.SetActive(false);
            template.GetComponent<Toggle>().group = Add<ToggleGroup>(slot.gameObject);
            return template;
        }

        // The template of the items that are not the player's: a copy of the item's template kept inactive in the panel, named apart.
        static GameObject DeActive(Transform panel, string name)
        {
            GameObject template = Object.Instantiate(Template(name), panel);
            template.name = name + "DeActive";
            template.SetActive(false);
            return template;
        }

        // A tab of a UIToggleGroup: a UIToggle in its ToggleGroup, showing those item types.
        static void Tab(UIToggleGroup group, string name, List<ItemType> types)
        {
            GameObject tab = new GameObject(name);
            tab.transform.SetParent(group.transform, false);
            Add<UIToggle>(tab).group = group.myGroup;
            Add<ItemTypesToggle>(tab).myTypes = types;
        }

        // A part made from the placeholder prefab of its script.
        static T Part<T>(Transform parent) where T : Component
        {
            return Object.Instantiate(Resources.Load<GameObject>(typeof(T).Name), parent).GetComponent<T>();
        }

        static T Add<T>(GameObject go) where T : Component
        {
            return (T)Add(go, typeof(T));
        }

        // A component beside a part, as a prefab holds it: its lists empty, its object references blank children (a view's
        // component references too).
        static Component Add(GameObject go, Type type, bool view = false)
        {
            Component c = go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
            if (c != null)
            {
                return c;
            }
            c = go.AddComponent(type);
            foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public).Where(f => f.GetValue(c) == null))
            {
                if (f.FieldType == typeof(GameObject))
                {
                    f.SetValue(c, new GameObject(f.Name));
                    ((GameObject)f.GetValue(c)).transform.SetParent(go.transform, false);
                }
                else if (f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                {
                    f.SetValue(c, Activator.CreateInstance(f.FieldType));
                }
                else if (view && f.FieldType.IsSubclassOf(typeof(Component)) && !f.FieldType.IsAbstract)
                {
                    GameObject child = new GameObject(f.Name);
                    child.transform.SetParent(go.transform, false);
                    f.SetValue(c, Add(child, f.FieldType, true));
                }
            }
            return c;
        }

        // A scene root: the placeholder prefab of the script, given its inspector values, instantiated.
        T Root<T>(Action<T> values = null, bool dontDestroyOnLoad = false, string name = null) where T : Component
        {
            T prefab = Resources.Load<GameObject>(typeof(T).Name).GetComponent<T>();
            values?.Invoke(prefab);
            T root = Object.Instantiate(prefab);
            root.name = name ?? typeof(T).Name;
            if (dontDestroyOnLoad)
            {
                Object.DontDestroyOnLoad(root);
            }
            myRoots.Add(root.gameObject);
            return root;
        }

        /// <summary>Starts at the first scene, whose first frame loads the configs that the prefab declarations read; runs
        /// each typed command until quit or the end of the input; then quits. Typed by hand (live), the frames go on while
        /// the player types, as Unity's loop does; scripted input runs the frames of its commands only.</summary>
        public void Run(TextReader input, TextWriter output, bool live = false)
        {
            SceneManager.LoadScene("Splash");
            Wait(0);
            EntityPrefabs();
            WindowPrefabs();
            output.WriteLine(Help);
            string line;
            while ((line = live ? Typed(input) : input.ReadLine()) != null && Execute(line, output))
            {
            }
            Quit();
        }

        // The next line the player types, the frames running until it comes.
        static string Typed(TextReader input)
        {
            Task<string> line = Task.Run(input.ReadLine);
            while (!line.IsCompleted)
            {
                Wait(0);
            }
            return line.Result;
        }

        /// <summary>Runs one typed command; false for quit.</summary>
        public bool Execute(string command, TextWriter output)
        {
            output.WriteLine("> " + command);
            string[] words = command.Trim().Split(' ', 2);
            switch (words[0])
            {
                case "list":
                    List(output);
                    break;
                case "click":
                    GameObject target = Find(words.Length > 1 ? words[1] : "");
                    output.WriteLine(target != null && EventSystem.current.Click(target) ? "clicked" : "nothing to click there");
                    Wait(0);
                    break;
                case "wait":
                    Wait(float.Parse(words.Length > 1 ? words[1] : "1", CultureInfo.InvariantCulture));
                    break;
                case "drag":
                    Drag(words.Length > 1 ? words[1].Split(' ') : new string[0], output);
                    break;
                case "touch":
                    Touch(words.Length > 1 ? words[1].Split(' ') : new string[0], output);
                    break;
                case "quit":
                    return false;
                default:
                    output.WriteLine(Help);
                    break;
            }
            return true;
        }

        // drag <path> <dx> <dy> <seconds>: a finger down on that object (the joystick, or a map object at its screen point), moved by
        // (dx, dy) screen points, held there that long, lifted.
        void Drag(string[] args, TextWriter output)
        {
            GameObject target = args.Length == 4 ? Find(args[0]) : null;
            EventTrigger trigger = target?.GetComponent<EventTrigger>();
            bool map = target?.GetComponent<MyEntity>() != null;
            output.WriteLine(trigger != null || map ? "dragged" : "nothing to drag there");
            if (trigger != null)
            {
                Vector2 at = trigger.transform.position;
                trigger.OnPointerDown(new PointerEventData(EventSystem.current) { position = at });
                trigger.OnDrag(new PointerEventData(EventSystem.current) { position = at + new Vector2(Number(args[1]), Number(args[2])) });
                Wait(Number(args[3]));
                trigger.OnPointerUp(new PointerEventData(EventSystem.current) { position = at });
            }
            else if (map)
            {
                Vector3 at = Camera.main.WorldToScreenPoint(target.transform.position);
                Press(at, true);
                Input.mousePosition = at + new Vector3(Number(args[1]), Number(args[2]));
                Wait(Number(args[3]));
                Press(Input.mousePosition, false);
            }
        }

        // touch <x> <y> <z>: a finger down and up at the screen point of that map point.
        void Touch(string[] args, TextWriter output)
        {
            output.WriteLine(args.Length == 3 ? "touched" : "nothing to touch there");
            if (args.Length == 3)
            {
                Vector3 at = Camera.main.WorldToScreenPoint(new Vector3(Number(args[0]), Number(args[1]), Number(args[2])));
                Press(at, true);
                Press(at, false);
            }
        }

        // The touch device: the pointer at that screen point, pressed (or lifted) for one frame.
        static void Press(Vector3 at, bool down)
        {
            Input.mousePosition = at;
            Input.mouseButtonDown = down;
            Input.mouseButtonUp = !down;
            Wait(0);
            Input.mouseButtonDown = Input.mouseButtonUp = false;
        }

        static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

        // Runs the frames of that much game time, at least one.
        static void Wait(float seconds)
        {
            for (int frames = Math.Max(1, (int)Math.Round(seconds * FramesPerSecond)); frames > 0; frames--)
            {
                PlayerLoop.Tick(1f / FramesPerSecond);
                Thread.Sleep(1000 / FramesPerSecond);
            }
        }

        // The screen: each active object that shows a text or takes clicks, by its path (the n-th later sibling of a name as name[n]).
        void List(TextWriter output)
        {
            output.WriteLine("scene " + SceneManager.GetActiveScene().name);
            foreach (GameObject root in Roots)
            {
                List(root.transform, root.name, output);
            }
        }

        // The active roots: those the scenes declare (and those kept across scenes), then those the game made.
        IEnumerable<GameObject> Roots => myRoots.Union(SceneManager.GetActiveScene().GetRootGameObjects()).Where(r => r != null && r.activeSelf);

        static void List(Transform t, string path, TextWriter output)
        {
            if (t.GetComponent<CanvasGroup>()?.alpha == 0) // faded out
            {
                return;
            }
            string text = t.GetComponent<Text>()?.text;
            bool click = t.GetComponent<IPointerClickHandler>() != null && t.GetComponent<Selectable>()?.interactable != false; // a disabled button only sounds
            bool drag = t.GetComponent<EventTrigger>() != null;
            // an entity's place, a battle character's cell and its HP bar
            string at = t.GetComponent<MyEntity>() == null ? "" : t.GetComponent<MyTransform>() != null ? " at " + t.position
                : t.GetComponent<MyGridTransform>() is MyGridTransform grid ? " at cell " + grid.Grid : "";
            MyBattle battle = t.GetComponent<MyBattle>();
            at += battle != null ? " HP " + Mathf.RoundToInt(battle.myHpSlider.myFill.localScale.x * 100) + "%" : "";
            if (click || drag || at != "" || !string.IsNullOrEmpty(text))
            {
                output.WriteLine(path + (click ? " [click]" : "") + (drag ? " [drag]" : "") + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\"") + at);
            }
            Dictionary<string, int> seen = new Dictionary<string, int>();
            foreach (Transform child in t)
            {
                if (child.gameObject.activeSelf)
                {
                    int n = seen[child.name] = seen.TryGetValue(child.name, out int k) ? k + 1 : 0;
                    List(child, path + "/" + child.name + (n > 0 ? "[" + n + "]" : ""), output);
                }
            }
        }

        GameObject Find(string path)
        {
            string[] names = path.Split('/');
            Transform found = Roots.FirstOrDefault(r => r.name == names[0])?.transform;
            foreach (string name in names.Skip(1))
            {
                int i = name.EndsWith("]") ? name.LastIndexOf('[') : -1;
                found = found?.Cast<Transform>().Where(c => c.gameObject.activeSelf && c.name == (i < 0 ? name : name.Remove(i)))
                    .ElementAtOrDefault(i < 0 ? 0 : int.Parse(name.Substring(i + 1, name.Length - i - 2)));
            }
            return found?.gameObject;
        }

        // As Unity quits: OnApplicationQuit to every script, then every object destroyed.
        void Quit()
        {
            foreach (GameObject root in myRoots.Where(r => r != null))
            {
                foreach (Transform t in root.GetComponentsInChildren<Transform>(true))
                {
                    t.gameObject.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
                }
                Object.Destroy(root);
            }
            PlayerLoop.Tick(0);
        }
    }
}
