/*
 * Keeps one instance per turn versus sub-scene type and a stack of types to go back to. Change
 * exits the current sub-scene and enters the next, pushing the old type only if it is a back
 * scene. OnBack lets the current sub-scene handle back first, then pops the stack, and otherwise
 * leaves the scene through AppScene. Initialize must run before Change, and Update drives only the
 * current sub-scene.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the turn-versus sub-scenes and runs the current one. Back goes to the previous sub-scene
/// when the current one allows it, and out of the scene from a root sub-scene.
/// </summary>
public class TurnVersusSceneManager
{
    TurnVersusScene scene;
    Dictionary<TurnVersusSubScene.Type, TurnVersusSubScene> dicSubScene = new Dictionary<TurnVersusSubScene.Type, TurnVersusSubScene>();
    List<TurnVersusSubScene.Type> history = new List<TurnVersusSubScene.Type>();

    public TurnVersusSubScene current { get; private set; }
    public TurnVersusSubScene.Type currentType { get { return (null != current) ? current.sceneType : TurnVersusSubScene.Type.None; } }

    public bool Initialize(TurnVersusScene root)
    {
        scene = root;
        dicSubScene.Clear();
        history.Clear();
        current = null;

        Add(new TurnVersusMain(root, true, true));
        Add(new TurnVersusStart(root, false, false));
        Add(new TurnVersusResult(root, false, false));
        return true;
    }

    void Add(TurnVersusSubScene subScene)
    {
        // Adding a second sub-scene of the same type replaces the first.
        dicSubScene[subScene.sceneType] = subScene;
    }

    public void Destroy()
    {
        if (null != current)
        {
            current.Exit();
            current = null;
        }
        dicSubScene.Clear();
        history.Clear();
        scene = null;
    }

    public void Update()
    {
        if (null != current)
            current.Execute();
    }

    /// <summary>
    /// A type with no sub-scene leaves none running.
    /// </summary>
    public bool Change(TurnVersusSubScene.Type type)
    {
        TurnVersusSubScene next;
        dicSubScene.TryGetValue(type, out next);

        if (null != current)
        {
            // Only sub-scenes flagged isBackScene are pushed, so back skips the others; e.g. going
            // Main, Start, Result pushes just Main if only Main is a back scene.
            if (current.isBackScene)
                history.Add(current.sceneType);
            current.Exit();
        }

        current = next;
        if (null != current)
            current.Enter();
        else
            Debug.LogWarningFormat("[TURNVERSUS] no sub scene for {0}", type);
        return null != current;
    }

    public bool OnBack()
    {
        if (null != current && current.OnBack())
            return true;

        // From a root sub-scene the stack is never popped, so back leaves the whole scene even
        // when entries remain.
        if (null != current && !current.isRootScene && 0 < history.Count)
        {
            TurnVersusSubScene.Type prev = history[history.Count - 1];
            history.RemoveAt(history.Count - 1);
            TurnVersusSubScene prevScene;
            // If the popped type has no sub-scene, its entry is still dropped and the scene is
            // left instead.
            if (dicSubScene.TryGetValue(prev, out prevScene))
            {
                current.Exit();
                current = prevScene;
                current.Enter();
                return true;
            }
        }

        // 이전 씬으로
        return AppScene.Back();
    }
}
