// Stand-in for the Unity player running the built game: it does Unity's part and no more.
// Scenes are not written: each scene below names the root scripts the code needs, made from blank placeholder prefabs,
// with the inspector values a scene file would hold. It runs the frame loop (30 frames a second of game time, paced
// loosely to real time) and stands in for the screen and the touch device: it prints the active UI as text and takes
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
        const string Help = "commands: list | click <path> | wait <seconds> | quit";
        const int FramesPerSecond = 30;

        readonly List<GameObject> myRoots = new List<GameObject>();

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
            new Player().Run(Console.In, screen);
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
                Root<SplashSceneProc>();
            };
            SceneManager.Scenes["Login"] = () =>
            {
                Root<WindowManager>(null, false, "UIRoot");
                Root<LoginProc>();
                Root<LoginPanel>();
            };
            SceneManager.Scenes["Map"] = () =>
            {
                Root<WindowManager>(null, false, "UIRoot");
                Root<ItemNewMarkManager>();
                Root<MapRoot>();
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
                Root<MainPanel>(p => p.myWorldBtn.myMapType = MapType.World);
            };
            Battle("Battle", 2001);
            Battle("BattleSecretArea", 2002);
            Battle("BattleDemon", 2003);
        }

        // A battle scene: GameRoot with the container of its game class.
        void Battle(string scene, int classId)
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
            };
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
                        prefab.AddComponent(type);
                    }
                }
            }
        }

        // What the window prefabs (Resources/UI/{name}) hold beyond the blank parts: references to their own parts,
        // the templates of their list items, the components the code finds beside a part.
        static void WindowPrefabs()
        {
            foreach (string window in MainTabs.Windows)
            {
                Wire(Resources.Load<GameObject>(WindowManager.PATH + window));
            }
            GameObject prop = Template("PlayerPropItem", typeof(Image));
            Set<CharacterPanelPropPanel>(p => p.myPropPrefab = prop);
            Set<CharacterUpgradePanel>(p =>
            {
                p.myJingjieUpPropPrefab = prop;
                p.myMaterialPrefab = Template("CharacterUpgradePanelMaterialItem");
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
            Set<MergePanel>(p => Add<Toggle>(p.myCenterItem.gameObject));
            Set<MergePanelMergeListPanel>(p =>
            {
                p.myItemPrefab = Template("MergePanelMergeListItem", typeof(Toggle));
                Add<ToggleGroup>(p.mySlot.gameObject);
            });
            Set<EquipSplitPanelListPanel>(p => p.myEquipItemPrefab = Template("EquipSplitPanelListPanelItem", typeof(Toggle)));
            Set<EquipSplitPanelDetailPanel>(p => p.myItemPrefab = Template("PlayerSubmitItem", typeof(Button)));
            Set<AchievementPanel>(p => p.myAchievementPrefab = Template("AchievementPanelItem", typeof(ConditionObj), typeof(ConditionColor)));
            Set<PicturePanel>(p => p.myActiveIconPrefab = p.myDeActiveIconPrefab = Template("PictureIcon"));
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

        // Sets values on each part of that type in the tab windows.
        static void Set<T>(Action<T> values) where T : Component
        {
            foreach (string window in MainTabs.Windows)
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

        // A part made from the placeholder prefab of its script.
        static T Part<T>(Transform parent) where T : Component
        {
            return Object.Instantiate(Resources.Load<GameObject>(typeof(T).Name), parent).GetComponent<T>();
        }

        static T Add<T>(GameObject go) where T : Component
        {
            return (T)Add(go, typeof(T));
        }

        // A component beside a part, as a prefab holds it: its lists empty, its object references blank children.
        static Component Add(GameObject go, Type type)
        {
            Component c = go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType);
            if (c != null)
            {
                return c;
            }
            c = go.AddComponent(type);
            foreach (FieldInfo f in type.GetFields().Where(f => f.GetValue(c) == null))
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
        /// each typed command until quit or the end of the input; then quits.</summary>
        public void Run(TextReader input, TextWriter output)
        {
            SceneManager.LoadScene("Splash");
            Wait(0);
            EntityPrefabs();
            WindowPrefabs();
            output.WriteLine(Help);
            string line;
            while ((line = input.ReadLine()) != null && Execute(line, output))
            {
            }
            Quit();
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
                case "quit":
                    return false;
                default:
                    output.WriteLine(Help);
                    break;
            }
            return true;
        }

        // Runs the frames of that much game time, at least one.
        static void Wait(float seconds)
        {
            for (int frames = Math.Max(1, (int)Math.Round(seconds * FramesPerSecond)); frames > 0; frames--)
            {
                PlayerLoop.Tick(1f / FramesPerSecond);
                Thread.Sleep(1000 / FramesPerSecond);
            }
        }

        // The screen: each active object that shows a text or takes clicks, by its path.
        void List(TextWriter output)
        {
            output.WriteLine("scene " + SceneManager.GetActiveScene().name);
            foreach (GameObject root in myRoots.Where(r => r != null && r.activeSelf))
            {
                List(root.transform, root.name, output);
            }
        }

        static void List(Transform t, string path, TextWriter output)
        {
            string text = t.GetComponent<Text>()?.text;
            bool click = t.GetComponents<IPointerClickHandler>().Any(h => !(h is Selectable s) || s.interactable);
            if (click || !string.IsNullOrEmpty(text))
            {
                output.WriteLine(path + (click ? " [click]" : "") + (string.IsNullOrEmpty(text) ? "" : " \"" + text + "\""));
            }
            foreach (Transform child in t)
            {
                if (child.gameObject.activeSelf)
                {
                    List(child, path + "/" + child.name, output);
                }
            }
        }

        GameObject Find(string path)
        {
            string[] names = path.Split('/');
            Transform found = myRoots.FirstOrDefault(r => r != null && r.activeSelf && r.name == names[0])?.transform;
            foreach (string name in names.Skip(1))
            {
                found = found?.Cast<Transform>().FirstOrDefault(c => c.gameObject.activeSelf && c.name == name);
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
