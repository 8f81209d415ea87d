using System;

/// <summary>
/// 全局计时器，每帧派发update
/// </summary>
public class GlobalTimer : SingletonMonoBehaviour<GlobalTimer>
{
    public event Action<float> update;

    //1970年以来的秒数
    public double secondNow()
    {
        return (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
    }

    private void Update()
    {
        if (update != null)
        {
            update(UnityEngine.Time.deltaTime);
        }
    }
}
