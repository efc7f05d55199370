// 窗口打开、关闭时，WindowManager 通知窗口上的脚本
public interface IWindowHandler
{
    void OnOpen();

    void OnClose();
}

// 经 WindowSwitchManager 切换到的窗口，接收切换时带的数据
public interface ISwitchableWindow
{
    void SwitchTo(object data);
}
