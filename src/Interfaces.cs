/*
 * Declares a per-tick callback contract and the logging contract.
 */
using UnityEngine;

public interface ITick
{
    void OnTick(float dt);
}


public interface IRecord
{
    void Log(string msg);

    void LogError(string msg);

    void LogWarn(string msg);

    void RequestWWW(string msg);

}
