// 一天里的时段（场景光照按时段插值）
public enum MyLightDayTime
{
    MidNight,   // 00:00-6:00
    Morning,    // 6:00-12:00
    MidDay,     // 12:00-18:00
    Dusk,       // 18:00-24:00
}

// 天气
public enum MyLightWether
{
    Sunny,
}

// 品质颜色的用途（GlobalColors 里每种一组颜色）
public enum QualityColorType
{
    Text,
}

// 只被 using 的命名空间
namespace Plugins
{
}
