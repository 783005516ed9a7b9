using Beltelio;
using UnityEngine;

/// <summary>
/// Tutorial staging: the spotlight on the object to tap, and that object moved to the tutorial's
/// front layer until RevertLayer.
/// </summary>
public class TutorialManager : Singleton<TutorialManager>
{
	private const int TUTORIAL_LAYER = 8;

	private GameObject _layerChangedObject;
	private int _savedLayer;

	public TutorialSpotlight spotlight { get; private set; }

	/// <summary>
	/// 前面レイヤーに移している対象がある
	/// </summary>
	public bool isLayerChanged
	{
		get { return _layerChangedObject != null; }
	}

	public override void Init()
	{
		base.Init();
		GameObject spotlightObject = new GameObject("spotlight");
		spotlightObject.transform.SetParent(transform, false);
		spotlight = spotlightObject.AddComponent<TutorialSpotlight>();
		spotlightObject.SetActive(false);
	}

	/// <summary>
	/// 対象をチュートリアルの前面レイヤーに移す
	/// </summary>
	public void ChangeLayer(GameObject target)
	{
		RevertLayer();
		_layerChangedObject = target;
		_savedLayer = target.layer;
		target.layer = TUTORIAL_LAYER;
	}

	/// <summary>
	/// 前面レイヤーに移した対象を元のレイヤーに戻す
	/// </summary>
	public void RevertLayer()
	{
		if (_layerChangedObject != null)
		{
			_layerChangedObject.layer = _savedLayer;
		}
		_layerChangedObject = null;
	}
}
