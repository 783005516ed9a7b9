/*
 * Holds one pending scene change (a scene type plus its parameter) and applies it later, once the
 * app is idle. ReserveScene stores the target, and ChangeToReservedScene starts a coroutine that
 * waits until no resume task, scene load or loading display is active. Unless forced, it then
 * checks shields, tutorial layer and navigation display. On success it clears scene history and
 * changes scene; otherwise it shows an error dialog and drops the reservation.
 */
using System;
using System.Collections;
using UnityEngine;
using Beltelio;

public class LazySceneChanger : Singleton<LazySceneChanger>
{
    public delegate void OnComplete();

    /// <summary>
    /// Pending scene type; null means nothing is reserved, which is exactly what
    /// existsReservedScene reports.
    /// </summary>
    Type _sceneType;
    object _sceneParam;

    /// <summary>
    /// Set while the coroutine runs so a second ChangeToReservedScene call fails instead of
    /// starting another; every exit path of the coroutine clears it.
    /// </summary>
    bool _isChangingToReservedScene;

    public bool existsReservedScene
    {
        get
        {
            return _sceneType != null;
        }
    }

    /// <summary>
    /// Overwrites any earlier reservation, so only the latest reserved scene is kept.
    /// </summary>
    public void ReserveScene(Type sceneType, object sceneParam = null)
    {
        _sceneType = sceneType;
        _sceneParam = sceneParam;
    }

    void ClearReservedScene()
    {
        _sceneType = null;
        _sceneParam = null;
    }

    /// <summary>
    /// With a reservation, clearing and onComplete both wait until the user presses Ok on the error
    /// dialog; without one, onComplete runs at once.
    /// </summary>
    public void DiscardReservedScene(OnComplete onComplete)
    {
        if (existsReservedScene)
        {
            SystemMessageManager.Instance.OpenDialog(
                Localization.instance.Get("error_title"),
                Localization.instance.Get("change_reserved_scene_error_message"),
                SystemMessageManager.DialogButtonType.Ok,
                () =>
                {
                    ClearReservedScene();
                    if (onComplete != null)
                    {
                        onComplete();
                    }
                });
        }
        else
        {
            if (onComplete != null) { onComplete(); }
        }
    }

    /// <summary>
    /// Reports failure synchronously when nothing is reserved or a change is already running; later
    /// failures are reported from the coroutine.
    /// </summary>
    public void ChangeToReservedScene(bool force = false, OnComplete onFailure = null)
    {
        if (existsReservedScene == false)
        {
            if (onFailure != null) { onFailure(); }
            return;
        }

        if (_isChangingToReservedScene == true)
        {
            if (onFailure != null) { onFailure(); }
            return;
        }

        _isChangingToReservedScene = true;

        StartCoroutine(CoChangeToReservedScene(force, onFailure));
    }

    IEnumerator CoChangeToReservedScene(bool force, OnComplete onFailure)
    {
        while (ApplicationManager.Instance.isWorkingResumeTask ||
               SceneManager.Instance.isLoading ||
               LoadingManager.Instance.IsDisplayingLoadings())
        {
            yield return new WaitForEndOfFrame();
        }

        // Re-checked because the reservation can be cleared by ClearReservedScene while the loop
        // above waits.
        if (_sceneType == null)
        {
            _isChangingToReservedScene = false;
            if (onFailure != null) { onFailure(); }
            yield break;
        }

        var canChangeScene = true;
        // force skips the shield, tutorial and navigation checks entirely.
        if (force == false)
        {
            if (ShieldManager.Instance.IsDisplayingShields() || TutorialManager.Instance.isLayerChanged)
            {
                Debug.Log("ChangeToReservedScene canceled: shield");
                canChangeScene = false;
            }
            else
            {
                canChangeScene = CommonScene.IsDisplayNavi();
            }
        }

        if (canChangeScene)
        {
            SceneManager.Instance.ClearHistory();

            // When the target is already the current main scene, it is reloaded through
            // LoadingScene, and the short transition loading shown first is hidden by
            // onChangeSceneFinished.
            if (SceneManager.Instance.currentMainScene == _sceneType)
            {
                LoadingManager.Instance.DisplayShortTransitionLoading();

                var loadingSceneParam = new LoadingSceneParam(_sceneType, _sceneParam, true);
                loadingSceneParam.onChangeSceneFinished = LoadingManager.Instance.HideShortTransitionLoading;
                SceneManager.Instance.ChangeScene<LoadingScene>(loadingSceneParam, false);
            }
            else
            {
                SceneManager.Instance.ChangeScene(_sceneType, _sceneParam, true);
            }

            ClearReservedScene();
            _isChangingToReservedScene = false;
        }
        else
        {
            // The in-progress flag stays set until the dialog is dismissed, so calls made while it
            // is open fail.
            DiscardReservedScene(() =>
            {
                _isChangingToReservedScene = false;
                if (onFailure != null) { onFailure(); }
            });
        }
    }
}
