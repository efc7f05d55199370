/*
 * Static helpers that each side hooks into at start-up. LogUtils and ResourceUtils keep delegates
 * that a Register call replaces, and every later call just invokes whichever delegate is current.
 * RandomUtils guards one shared System.Random, and WeightRandomSelector draws from it. MyMath
 * works on Pos2d grid cells: it holds neighbour offsets, rotates a point given for the up facing,
 * and searches square rings around a cell for the first one a caller accepts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MessagePack;
using UnityEngine;

namespace Common
{
    /// <summary>Common 中一切上线对象的基类</summary>
    [MessagePackObject]
    public class MySerializable : GFrameCore.GSerializable
    {
        public override ushort GetOpCode()
        {
            return (ushort)SerializeType.MySerializable;
        }

        /// <summary>
        /// Calls the virtual GetOpCode, so on a subclass this gives the subclass's overridden
        /// value, not MySerializable.
        /// </summary>
        public SerializeType GetSerializeType()
        {
            return (SerializeType)GetOpCode();
        }
    }

    /// <summary>枚举值的多语言 key</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class LangKeyAttribute : Attribute
    {
        public string Key { get; }

        public LangKeyAttribute(string key)
        {
            Key = key;
        }
    }

    /// <summary>服务器存库对象的操作码，与 SerializeType 同值</summary>
    public enum NetDefine : ushort
    {
        PlayerData = SerializeType.Player,
        PlayerMapData = SerializeType.PlayerMapData,
        TaskData = SerializeType.TaskData,
    }

    /// <summary>货币物品 id</summary>
    public static class Money
    {
        /// <summary>
        /// These two are read from Const when the class is first used, while the const ids below
        /// are compiled into each caller, so changing one of those needs the callers rebuilt.
        /// </summary>
        public static readonly int JINBI = Const.MoneyId;
        public static readonly int YUXINHUN = Const.DiamonId;
        public const int QICAI = 3;
        public const int JINGSHENI = 4;
        public const int JINGSHEN = 5;
    }

    /// <summary>日志出口，由各端注册</summary>
    public static class LogUtils
    {
        private static Action<object> InfoLogger = Console.WriteLine;
        private static Action<object> WarnLogger = Console.WriteLine;
        private static Action<object> ErrorLogger = Console.Error.WriteLine;
        private static Action<object, Exception> ExceptionLogger = (msg, e) => Console.Error.WriteLine(msg + "\n" + e);

        /// <summary>
        /// Replaces all four delegates at once; a null argument makes later calls to the matching
        /// method throw NullReferenceException.
        /// </summary>
        public static void RegisterLogger(Action<object> debug, Action<object> info, Action<object> warn, Action<object> error, Action<object, Exception> exception)
        {
            InfoLogger = info;
            WarnLogger = warn;
            ErrorLogger = error;
            ExceptionLogger = exception;
        }

        public static void Info(object msg)
        {
            InfoLogger(msg);
        }

        public static void Warn(object msg)
        {
            WarnLogger(msg);
        }

        public static void Error(object msg)
        {
            ErrorLogger(msg);
        }

        public static void Exception(object msg, Exception e)
        {
            ExceptionLogger(msg, e);
        }
    }

    /// <summary>配置与资源的读取，由各端注册</summary>
    public static class ResourceUtils
    {
        /// <summary>
        /// These stay null until Register runs, so any load before then throws
        /// NullReferenceException.
        /// </summary>
        private static Func<string, string> TextLoader;
        private static Func<string, string[]> LinesLoader;
        private static Func<string, Stream> StreamLoader;

        public static void Register(Func<string, string> loadText, Func<string, string[]> loadLines, Func<string, Stream> getFileStream)
        {
            TextLoader = loadText;
            LinesLoader = loadLines;
            StreamLoader = getFileStream;
        }

        public static string LoadText(string fileName)
        {
            return TextLoader(fileName);
        }

        public static string[] LoadLines(string fileName)
        {
            return LinesLoader(fileName);
        }

        public static Stream GetFileStream(string fileName)
        {
            return StreamLoader(fileName);
        }
    }

    public static class MathUtils
    {
        public static bool IsValid(Vector3 v)
        {
            return IsFinite(v.x) && IsFinite(v.y) && IsFinite(v.z);
        }

        public static bool IsValid(Quaternion q)
        {
            return IsFinite(q.x) && IsFinite(q.y) && IsFinite(q.z) && IsFinite(q.w);
        }

        private static bool IsFinite(float f)
        {
            return !float.IsNaN(f) && !float.IsInfinity(f);
        }
    }

    public static class RandomUtils
    {
        /// <summary>
        /// System.Random is not thread-safe, so both Range overloads lock this one instance before
        /// drawing.
        /// </summary>
        private static readonly System.Random Generator = new System.Random();

        public static float Range(float min, float max)
        {
            lock (Generator)
            {
                return min + (float)Generator.NextDouble() * (max - min);
            }
        }

        /// <summary>[min, max)</summary>
        public static int Range(int min, int max)
        {
            lock (Generator)
            {
                // Next throws ArgumentOutOfRangeException when min > max and returns min when they
                // are equal, so Range(3, 3) gives 3.
                return Generator.Next(min, max);
            }
        }
    }

    /// <summary>按权重随机选 id</summary>
    public class WeightRandomSelector
    {
        private readonly List<int> myIds;
        private readonly List<int> myWeights;
        private readonly int myTotalWeight;

        public WeightRandomSelector(List<int> ids, List<int> weights)
        {
            myIds = ids;
            myWeights = weights;
            myTotalWeight = weights.Sum();
        }

        /// <summary>选出一个 id；没有权重时为 0</summary>
        public int Select()
        {
            // Example: ids [7, 8] with weights [1, 3] give a total of 4. A roll of 0 drops below
            // zero at the first weight and returns 7, while rolls 1 to 3 reach 8, so 8 comes back
            // three times as often. With a total of 0 the roll is 0, and no subtraction ever goes
            // below zero.
            int roll = RandomUtils.Range(0, Math.Max(myTotalWeight, 1));
            for (int i = 0; i < myIds.Count; i++)
            {
                roll -= myWeights[i];
                if (roll < 0)
                {
                    return myIds[i];
                }
            }
            return 0;
        }
    }

    /// <summary>格子数学</summary>
    public static class MyMath
    {
        /// <summary>
        /// Offsets run clockwise from (0, 1) with y up, and entry i + 4 is the opposite of entry i.
        /// </summary>
        public static readonly Pos2d[] EightDirs =
        {
            new Pos2d(0, 1), new Pos2d(1, 1), new Pos2d(1, 0), new Pos2d(1, -1),
            new Pos2d(0, -1), new Pos2d(-1, -1), new Pos2d(-1, 0), new Pos2d(-1, 1),
        };

        /// <summary>把朝上时的点转到 dir 朝向，与 Direction * Pos2d 一致</summary>
        public static Vector2 Rotate(Vector2 pos, Direction dir)
        {
            // A point one cell ahead, (0, 1), becomes (0, -1) for Down, (-1, 0) for Left and (1,
            // 0) for Right; any other value leaves it unchanged.
            switch (dir)
            {
                case Direction.Down:
                    return new Vector2(-pos.x, -pos.y);
                case Direction.Left:
                    return new Vector2(-pos.y, pos.x);
                case Direction.Right:
                    return new Vector2(pos.y, -pos.x);
                default:
                    return pos;
            }
        }

        /// <summary>由 target 一圈圈向外找第一个满足 canStand(pos, 圈数) 的格子</summary>
        public static bool LoopOut(Pos2d target, int maxDist, Func<Pos2d, int, bool> canStand, out Pos2d result, bool nearestFirst)
        {
            for (int dist = 1; dist <= maxDist; dist++)
            {
                // Ring d holds the cells whose larger offset from target is exactly d, 8d of them:
                // 8 in ring 1, 16 in ring 2. The target itself is never offered to canStand.
                var ring = new List<Pos2d>();
                for (int x = -dist; x <= dist; x++)
                {
                    for (int y = -dist; y <= dist; y++)
                    {
                        if (Math.Max(Math.Abs(x), Math.Abs(y)) == dist)
                        {
                            ring.Add(target + new Pos2d(x, y));
                        }
                    }
                }
                // Unsorted, cells come in x-then-y order, starting at the corner (-d, -d).
                // List.Sort is not stable, so cells at equal RealDistance may come in any order.
                if (nearestFirst)
                {
                    ring.Sort((a, b) => Pos2d.RealDistance(a, target).CompareTo(Pos2d.RealDistance(b, target)));
                }
                foreach (var pos in ring)
                {
                    if (canStand(pos, dist))
                    {
                        result = pos;
                        return true;
                    }
                }
            }
            // With no accepted cell, or with maxDist below 1, result is target and false is
            // returned.
            result = target;
            return false;
        }
    }
}
