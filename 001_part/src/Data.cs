using UnityEngine;
using System;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;

/// <summary>
/// Serializable lets Unity store this component's fields with the scene.
/// </summary>
[Serializable]
public class Data : MonoBehaviour
{
    /// <summary>
    /// Main is empty, so attaching this component adds no behaviour.
    /// </summary>
    public virtual void Main()
    {
    }
}
