using DG.Tweening;
using UnityEngine;

/// <summary>
/// Lưu các giá trị test
/// </summary>
public class TestVariable : SingletonMonoBehaviour<TestVariable>
{
    /// <summary>
    /// Read through Instance. If no TestVariable is in the scene, an empty one is created and
    /// savePath is null.
    /// </summary>
    public DOTweenPath savePath;
}
