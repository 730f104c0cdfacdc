using System;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// 비관리 clr 객체가 가져야할 형태의 기본 object
/// </summary>
public class UnmanagedObject : IDisposable
{
    public UnmanagedObject()
    {
    }

    /// <summary>
    /// 객체의 수명이 다 했을 때 메모리를 해제하는 소멸자
    /// 반드시 Dispose를 별도로 호출되어야 한다.
    /// </summary>
    ~UnmanagedObject()
    {
        // Runs only when Dispose was never called, since Dispose suppresses finalization.
        Dispose(false);
    }

    #region IDisposable
    private bool m_bDispoed;

    public void Dispose()
    {
        Dispose(true);
        // Stops the finalizer from running a second, redundant cleanup.
        GC.SuppressFinalize(this);
    }

    protected virtual void Dispose(bool isDisposing)
    {
        if (m_bDispoed == true)
        {
            return;
        }

        if (isDisposing == true)
        {
        }

        m_bDispoed = true;
    }
    #endregion IDisposable
}
