/*
 * Integer 2D grid vector used as a serializable position or offset, with Y as the forward axis
 * (Forward is (0,1), Right is (1,0)). Arithmetic operators build new values, and Distance and
 * RealDistance subtract first, then take the Manhattan or Euclidean length. A Direction can rotate
 * a vector from the Up frame into its own frame. LookDirection maps an offset back to one of the
 * four Directions, so rotating and looking share one axis convention.
 */
using System;
using MessagePack;
using UnityEngine;

namespace Common
{
[Serializable]
[MessagePackObject]
public struct Pos2d
{
    public static Pos2d Zero
    {
        get { return new Pos2d(0, 0); }
    }

    public static Pos2d Forward
    {
        get { return new Pos2d(0, 1); }
    }

    public static Pos2d Back
    {
        get { return new Pos2d(0, -1); }
    }

    public static Pos2d Right
    {
        get { return new Pos2d(1, 0); }
    }

    public static Pos2d Left
    {
        get { return new Pos2d(-1, 0); }
    }

    /// <summary>
    /// Keys 0 and 1 fix the MessagePack layout; renumbering them changes the serialized form.
    /// </summary>
    [Key(0)]
    public int X;

    [Key(1)]
    public int Y;

    public Pos2d(int x, int y)
    {
        X = x;
        Y = y;
    }

    /// <summary>
    /// Grid (Manhattan) distance: (1,2) to (4,6) gives 3+4 = 7, while RealDistance gives 5.
    /// </summary>
    public static int Distance(Pos2d lp, Pos2d rp)
    {
        return (lp - rp).Magnitude();
    }

    public static float RealDistance(Pos2d lp, Pos2d rp)
    {
        return (lp - rp).RealMagnitude();
    }

    public static bool operator ==(Pos2d lp, Pos2d rp)
    {
        return (lp.X == rp.X && lp.Y == rp.Y);
    }

    public static bool operator !=(Pos2d lp, Pos2d rp)
    {
        return (lp.X != rp.X || lp.Y != rp.Y);
    }

    public static Pos2d operator +(Pos2d lp, Pos2d rp)
    {
        return new Pos2d(lp.X + rp.X, lp.Y + rp.Y);
    }

    public static Pos2d operator -(Pos2d lp, Pos2d rp)
    {
        return new Pos2d(lp.X - rp.X, lp.Y - rp.Y);
    }

    public static Pos2d operator *(Pos2d p, int d)
    {
        return new Pos2d(p.X * d, p.Y * d);
    }

    public static Pos2d operator *(int d, Pos2d p)
    {
        return new Pos2d(p.X * d, p.Y * d);
    }

    /// <summary>
    /// Rotates pos from the Up frame into dir's frame: Left turns Forward (0,1) into (-1,0), which
    /// is Left; Right turns it into (1,0); Down negates both axes. Any other Direction value logs
    /// an error and returns pos unchanged.
    /// </summary>
    public static Pos2d operator *(Direction dir, Pos2d pos)
    {
        switch (dir)
        {
            case Direction.Up:
                return pos;
            case Direction.Down:
                return new Pos2d(-pos.X, -pos.Y);
            case Direction.Left:
                return new Pos2d(-pos.Y, pos.X);
            case Direction.Right:
                return new Pos2d(pos.Y, -pos.X);
        }
        LogUtils.Error("Direction not supported:" + dir);
        return pos;
    }

    public override bool Equals(object obj)
    {
        if (!(obj is Pos2d)) return false;

        var p = (Pos2d)obj;
        return this == p;
    }

    /// <summary>
    /// Combines the same two fields that == compares, so equal positions hash alike; (1,2) hashes
    /// to 31*1+2 = 33.
    /// </summary>
    public override int GetHashCode()
    {
        return 31 * X.GetHashCode() + Y.GetHashCode();
    }

    public int Magnitude()
    {
        return Math.Abs(X) + Math.Abs(Y);
    }

    public float RealMagnitude()
    {
        return (float)Math.Sqrt(X * X + Y * Y);
    }

    public override string ToString()
    {
        return string.Format("{0},{1}", X, Y);
    }

    /// <summary>
    /// 将一个向量舍入到整数
    /// 注意：(1, 0.5, 0)的round与(1, 0, 0)的round是相同的
    /// </summary>
    public static Pos2d Round(Vector2 vec)
    {
        // Math.Round uses round-half-to-even by default, so 0.5 goes to 0, 1.5 to 2 and 2.5 to 2.
        return new Pos2d((int)Math.Round(vec.x), (int)Math.Round(vec.y));
    }

    /// <summary>
    /// 计算“看向”方向
    /// </summary>
    public static Direction LookDirection(Pos2d sourcePos, Pos2d targetPos)
    {
        return LookDirection(targetPos - sourcePos);
    }

    /// <summary>
    /// 计算“看向”方向
    /// </summary>
    public static Direction LookDirection(Pos2d dir)
    {
        // 指向自己的减法操作是右方，矢量为(0,0)
        if (dir.X == 0 && dir.Y == 0)
        {
            return Direction.Right;
        }

        // Exact diagonals fall to the side: (1,1) and (1,-1) give Right, and (-1,1) and (-1,-1)
        // give Left. Only a strictly steeper Y picks Up or Down. X = 0 takes the left branch,
        // where (0,1) gives Up and (0,-1) gives Down.
        if (dir.X > 0)
        {
            // 右侧
            if (dir.Y > dir.X)
            {
                return Direction.Up;
            }
            if (dir.Y < -dir.X)
            {
                return Direction.Down;
            }
            return Direction.Right;
        }
        else
        {
            // 左侧
            if (dir.Y > -dir.X)
            {
                return Direction.Up;
            }
            if (dir.Y < dir.X)
            {
                return Direction.Down;
            }
            return Direction.Left;
        }
    }
}
}
