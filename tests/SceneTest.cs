using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Empties the scene after each test, since the stand-in scene is process-wide.</summary>
public abstract class SceneTest : IDisposable
{
    public void Dispose()
    {
        Engine.Clear();
    }
}
