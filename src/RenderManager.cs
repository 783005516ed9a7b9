/*
 * Renders avatar artwork into RenderTextures by laying pooled UITexture quads on a dedicated panel
 * and enabling an off-screen camera for one frame. RenderAvatars copies loaded textures into the
 * slots of a TextureAtlas layout and hands the resulting RenderTexture to the caller, while
 * RenderAvatarFaces builds a grid of head, face and cap cells and installs the result as the main
 * texture of a shared UIAtlas. Both coroutines share the camera, panel and quad pool, so
 * _isRendering lets only one run at a time. RenderTextures queued for destruction during a render
 * are released only after it finishes, and a pause aborts any render in progress and re-renders
 * the face atlas on resume.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Beltelio;
using Beltelio.Assets;
using Beltelio.Util;
using Obtero.Assets;
using Obtero.Common;
using Obtero.Models.Data;
using SmoothMoves;
using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// 動的テクスチャのレンダリングを管理する。
/// </summary>
public class RenderManager : Singleton<RenderManager> {

	public delegate void OnRenderComplete( RenderTexture texture );					// 一枚絵タイプ用完了ハンドラ
	public delegate void OnRenderAtlasComplete( UIAtlas atlas );					// アトラスタイプ用完了ハンドラ

	public RenderTextureFormat renderTextureFormat { get { return _format; } }		// 使用中のテクスチャフォーマットを取得
	public int unusedRenderTextureCount = 0;										// Collectされないが中身がReleaseされており未使用のRenderTextureの数

	private const int kRenderTextureWeakReferencesTolerateCount = 25;				// テクスチャ破棄許容総数

	[SerializeField]
	private UIRoot	_uiRoot	 = null;											// レンダリングテクスチャを出力するルートUIRoot
	[SerializeField]
	private Camera	_renderCamera	 = null;										// テクスチャレンダリング用カメラ
	[SerializeField]
	private UIPanel	_renderPanel	 = null;										// カメラ描画テクスチャ用パネル
	[SerializeField]
	private UITexture _uiTexturePrefab	 = null;									// R2Tの元となるUITextureのPrefab

	[SerializeField]
	private UIAtlas	_avatarFaceAtlas = null;										// アバターの表情アトラスの雛形
	
	private RenderTextureFormat _format = RenderTextureFormat.Default;				// 使用しているテクスチャフォーマット

	private bool _isRendering = false;												/// レンダリング中であればtrue
	private bool _requestAbort = false;												/// レンダリング中断フラグ
	
	private Queue<RenderTexture> _renderTexturesToDestroy = new Queue<RenderTexture>();		// 破棄予定のRenderTextureのリスト

	/// <summary>
	/// Idle UITexture quads, hidden and with no texture, kept for reuse by GetUITexture.
	/// </summary>
	private List<UITexture>  _poolingTextures = new List<UITexture>();

	/// <summary>
	/// Quads handed out during the current render; releaseUITextures moves every one of them back
	/// to the pool.
	/// </summary>
	private List<UITexture>  _usingTextures = new List<UITexture>();
	
	/// <summary>
	/// Last list passed to RenderAvatarFaces; a pause uses it to rebuild the face atlas once the
	/// application resumes.
	/// </summary>
	private List<PlayerAvatarAnimationData> _avatarFaceDataList = null;				// レンダリングしているアバターの表情情報のリスト

	#region 破棄整理系
	/// <summary>
	/// 初期化。
	/// </summary>
	public override void Init() {
		base.Init();

		// ポーズ状態が変更される度に呼ばれるイベントを定義。
		ApplicationManager.Instance.onPause += OnPause;

		// 使用中のRT種類を管理
		if ( SystemInfo.SupportsRenderTextureFormat( RenderTextureFormat.ARGB4444 ) ) {
			// ARGB4444 is used only when the device reports support for it; otherwise the Default
			// format stays in place.
			_format = RenderTextureFormat.ARGB4444;
		}

		return;
	}

	/// <summary>
	/// 終了。
	/// </summary>
	private void OnDestroy() {
		// ポーズ状態が変更される度に呼ばれるイベントを削除。
		ApplicationManager.Instance.onPause -= OnPause;		
	}

	/// <summary>
	/// アプリケーションのポーズ状態が変更された時に呼ばれる。
	/// </summary>
	/// <param name="isPause">Is pause.</param>
	private void OnPause( bool isPause ) {

		// Pause時
		if( isPause) {
			// レンダリング中断をリクエスト
			if( _isRendering) {
				// The running coroutine checks this flag at its end and destroys its RenderTexture
				// instead of delivering it.
				_requestAbort = true;
			}

			// 生成済みテクスチャ破棄
			if( _avatarFaceAtlas.spriteMaterial.mainTexture != null) {
				// The face atlas texture is dropped on pause, so the atlas holds no texture until
				// the resume task renders it again.
				DestroyRenderTexture( _avatarFaceAtlas.spriteMaterial.mainTexture as RenderTexture);
				_avatarFaceAtlas.spriteMaterial.mainTexture = null;
			}

			// 復帰時にPausedされていた場合のみ復帰後にレンダリングを行って完了
			if( _avatarFaceDataList != null ) {
				// Queued only when a face render has happened before; on resume the same data list
				// is rendered again, and the resume task reports success once the atlas callback
				// fires.
				ApplicationManager.Instance.AddResumeTask( ( Task<int>.Callbacks callback, int lastResult ) => {
					RenderAvatarFaces(
						(UIAtlas atlas)=>{
							callback.onFinish(Metadata.CreateSuccess());
						},
						_avatarFaceDataList
						);
				} );
			}
		}
	}
	#endregion

	#region Avatar関連
	/// <summary>
	/// アバターテクスチャを作成して、コールバックする
	/// </summary>
	/// <param name="callback">Callback.</param>
	/// <param name="loadingItems">Loading items.</param>
	/// <param name="textureAtlas">Texture atlas.</param>
	public void RenderAvatars( OnRenderComplete callback,Dictionary < string, CommonLoadingItem<Texture2D> > loadingItems, TextureAtlas textureAtlas ) {
		// 読み込み済みのテクスチャをAtlasに詰めて戻す
		StartCoroutine( CoRenderAvatars( callback, loadingItems, textureAtlas ) );

		return;
	}
	
	/// <summary>
	/// アバターテクスチャを作成して、コールバックする
	/// </summary>
	/// <returns>The render avatars.</returns>
	/// <param name="callback">Callback.</param>
	/// <param name="loadingItems">Loading items.</param>
	/// <param name="textureAtlas">Texture atlas.</param>
	private IEnumerator CoRenderAvatars( OnRenderComplete callback, Dictionary < string, CommonLoadingItem<Texture2D> > loadingItems, TextureAtlas textureAtlas ) {

		// Waits frame by frame until no other render holds the shared camera and panel. The check
		// and the claim happen in the same coroutine step, so two waiting renders cannot both
		// claim it.
		while( _isRendering ) {
			yield return new WaitForEndOfFrame();
		}
		_isRendering = true;

		// ロードが完了したものだけを収集
		Dictionary < string, Texture2D > texList = new Dictionary<string, Texture2D>();

		List < IEnumerator > coroutines = new List < IEnumerator >( loadingItems.Count );
		int loadedCount = 0;

		// Items that already hold a result are taken at once. The others are loaded by coroutines
		// whose continuation adds the result to texList and counts it, so loadedCount reaches the
		// number of started loads only when every load has finished.
		foreach( KeyValuePair<string,CommonLoadingItem<Texture2D>> kvp in loadingItems ) {
			var main = kvp.Value;
			var key = kvp.Key;

			if( main.Result == null ) {
				coroutines.Add(
					main.Load().ContinueWith( p => { texList.Add( p.Key, p.Value.Result ); loadedCount++; }, kvp )
					);
			} else {
				Texture2D t = loadingItems[key].Result;
				if( t == null ) {
					continue;
				}
				
				texList.Add( key, t );
			}
		}
		
		int cntC = coroutines.Count;
		for( int idx = 0; idx < cntC; idx++ ){
			StartCoroutine( coroutines[ idx ] );
		}
		while( loadedCount < cntC ) {
			yield return null;
		}
		coroutines.Clear();
		coroutines = null;

		yield return new WaitForEndOfFrame();
		
		// Atlasに詰める
		Material mat = textureAtlas.material;
		// The atlas material's current texture sets the output size, so each slot keeps the pixel
		// position it has in that atlas.
		int textureWidth = mat.mainTexture.width;
		int textureHeight = mat.mainTexture.height;
		// Pins the UI root's height to the texture height, and the panel offset of half the width
		// and height moves its origin to a corner of the view. For 256 x 256 the panel sits at
		// (-128, 128).
		_uiRoot.minimumHeight = textureHeight;
		_uiRoot.maximumHeight = textureHeight;
		// キャラチェンなどの場合を加味して、Rendererの左下を常に原点にする
		_renderPanel.transform.localPosition = new Vector3( -textureWidth / 2, textureHeight / 2 );

		// レンダリング準備
		RenderTexture renderTexture = new RenderTexture( textureWidth, textureHeight, 0, renderTextureFormat );
		// The camera renders into the new texture with an aspect that matches its size, so quads
		// are not stretched.
		_renderCamera.targetTexture = renderTexture;
		_renderCamera.aspect = (float)textureWidth / textureHeight;

		// レンダリング
		bool hasError = false;
		// Names with no entry in texList are skipped quietly; an entry whose texture is null, or
		// whose size does not match its slot, is logged and marks hasError, but rendering
		// continues.
		for( int j = 0; j < textureAtlas.textureNames.Count; ++j ){
			var texName = textureAtlas.textureNames[ j ];
			Rect xywh = textureAtlas.uvs[ j ];

			// 対象のJLIPファイルの中で使うテクスチャが見つかるまでループ
			Texture2D ntex = null;
			if( !texList.TryGetValue( texName, out ntex ) ) {
				continue;
			}

			// 見つかったらテクスチャを取得
			if( ntex == null ) {
				Debug.LogError( "no texture for " + texName );
				hasError = true;
				continue;
			}

			// Converts the normalized slot rect to pixels. With a 256 texture, xMin 0.25 and xMax
			// 0.5 give x 64 and width 64, and yMin 0.5 and yMax 0.75 give yy 128 and height 64, so
			// the quad's y below is 128 - 256 + 64 = -64.
			int x = Mathf.RoundToInt( xywh.xMin * textureWidth );
			int width = Mathf.RoundToInt( xywh.xMax * textureWidth ) - x;
			int yy = textureHeight - Mathf.RoundToInt( ( 1 - xywh.yMin ) * textureHeight );
			int height = textureHeight - Mathf.RoundToInt( ( 1 - xywh.yMax ) * textureHeight ) - yy;

			if( width != ntex.width || height != ntex.height ) {
				Debug.LogError( "invalid texture size for " + texName );
				hasError = true;
				continue;
			}

			// The panel origin is at the top, so y values are negative going down.
			UITexture uiTexture = GetUITexture();
			uiTexture.mainTexture = ntex;
			uiTexture.transform.localPosition = new Vector3( x, yy - textureHeight + height, 0 );
			uiTexture.width = width;
			uiTexture.height = height;

		}
	
		// The camera stays active for exactly one frame, which writes all placed quads into
		// renderTexture. The camera is then switched off and detached.
		_renderCamera.gameObject.SetActive( true );

		yield return new WaitForEndOfFrame();

		_renderCamera.gameObject.SetActive( false );
		_renderCamera.targetTexture = null;

		// 後始末
		texList.Clear();
		texList = null;
		
		// The pixels now live in renderTexture, so the source textures can be unloaded.
		foreach( var elem in loadingItems.Values )
		{
			elem.Unload(true);	// テクスチャのMainObjectをDestoryし相互参照を解除する
		}
		
		// The caller's dictionary is emptied here, so it must not be reused after the call.
		loadingItems.Clear();
		loadingItems = null;
		
		releaseUITextures();

		// エラーがない場合はコールバックに対して、読み込んだテクスチャを送る
		if( hasError ) {
			Debug.LogError( "texture error" );
		}

		// If the render was aborted or there is no callback, the texture is destroyed and the
		// abort flag is cleared. Otherwise ownership passes to the callback, which must free it
		// through DestroyRenderTexture.
		if ( _requestAbort || callback == null) {
			DestroyRenderTexture( renderTexture);
			if( _requestAbort) {
				_requestAbort = false;
			}
		} else {
			callback( renderTexture );
		}

		// Clears the busy flag before flushing, because the flush does nothing while a render is
		// marked as running.
		_isRendering = false;
		DestroyRenderTexturesInQueue();
	}

	/// <summary>
	/// アバターの表情テクスチャを作成して、コールバックする
	/// </summary>
	/// <param name="callback">Callback.</param>
	/// <param name="dataList">Loading items.</param>
	public void RenderAvatarFaces( OnRenderAtlasComplete callback, List<PlayerAvatarAnimationData> dataList ) {
		// 読み込み済みのテクスチャをAtlasに詰めて戻す
		_avatarFaceDataList = dataList;
		// The list is stored before the coroutine starts so that a pause during this render can
		// repeat it on resume.
		StartCoroutine( CoRenderAvatarFaces( callback, dataList ) );

		return;
	}

	/// <summary>
	/// アバターの表情テクスチャを作成して、コールバックする
	/// </summary>
	/// <returns>The render avatar faces.</returns>
	/// <param name="callback">Callback.</param>
	/// <param name="dataList">Loading items.</param>
	private IEnumerator CoRenderAvatarFaces( OnRenderAtlasComplete callback, List<PlayerAvatarAnimationData> dataList ) {

		while( _isRendering) {
			yield return new WaitForEndOfFrame();
		}
		_isRendering = true;

		// ロードが必要なものだけを収集
		Dictionary < string, FacePart > faceParts = new Dictionary<string, FacePart>();
		Dictionary < string, HeadPart > headParts = new Dictionary<string, HeadPart>();
		Dictionary < string, CapPart > capParts = new Dictionary<string, CapPart>();

		// The dictionaries drop duplicate combinations, so each distinct head, face or cap gets
		// one cell. Caps are collected only when capId differs from the base cap id.
		foreach( PlayerAvatarAnimationData data in dataList ) {
			// 顔部品
			FacePart facePart = new FacePart( data );
			faceParts[ facePart.GetKey() ] = facePart;

			// 頭部部品
			HeadPart headPart = new HeadPart( data );
			headParts[ headPart.GetKey() ] = headPart;

			// 帽子を被ってる場合は帽子部品
			if( data.capId != PlayerAvatarAnimationData.DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Cap] ) {
				CapPart capPart = new CapPart( data );
				capParts[ capPart.GetKey() ] = capPart;
			}
		}
		
		// 部品数から、作るべきAtlasのサイズを求める
		int totalCount = faceParts.Count + headParts.Count + capParts.Count;
		int horizontalIndex = 0;
		int verticalIndex = 0;
		int unitSize = 100;
		List < int > atlasSizes = new List<int> { 128, 256, 512, 1024, 2048 };
		// Grows width, then height, through the size list until the cells of 100 pixels fit. For 7
		// parts: 128x128 holds 1, 256x128 holds 2, 256x256 holds 4, and 512x256 holds 5*2=10, so
		// the atlas is 512 wide, 256 high and 5 cells across. More than 400 parts logs an error
		// and ends the coroutine.
		for ( int i = 0; i < atlasSizes.Count; ++i ) {
			horizontalIndex = i;
			if ( ( ( ( atlasSizes[ verticalIndex ] / unitSize ) * ( atlasSizes[ horizontalIndex ] / unitSize ) ) >= totalCount ) ) {
				break;
			}
			
			verticalIndex = i;
			if ( ( ( ( atlasSizes[ verticalIndex ] / unitSize ) * ( atlasSizes[ horizontalIndex ] / unitSize ) ) >= totalCount ) ) {
				break;
			}
			if ( i == ( atlasSizes.Count - 1 ) ) {
				Debug.LogError( "atlas size limit" );
				_isRendering = false;
				yield break;
			}
		}
		
		int atlasWidth = atlasSizes[ horizontalIndex ];
		int atlasHeight = atlasSizes[ verticalIndex ];
		int horizontalCount = atlasWidth / unitSize;
		
		// レンダリング準備		
		_uiRoot.minimumHeight = atlasHeight;
		_uiRoot.maximumHeight = atlasHeight;
		// Places the panel origin at the atlas corner, as RenderAvatars does, so cell coordinates
		// map directly to pixels.
		_renderPanel.transform.localPosition = new Vector3( -atlasWidth/2, atlasHeight/2, 0.0f );

		// 必要な部品をロード
		List < string > keys = new List < string > {
			"face1",
			"face3",
			"face4",
			"face5",
			"head",
			"hair_back",
			"hair_top",
			"cap",
			"cap_emblem",
			"glasses"
		};
		// One dictionary per part name, keyed by the id that selects the texture; every key holds
		// one loaded Texture2D.
		Dictionary < string, Dictionary < int, Texture2D > > texture2Ds = new Dictionary < string, Dictionary < int, Texture2D > >();
		foreach( string key in keys ) {
			texture2Ds.Add( key, new Dictionary < int, Texture2D >() );
		}

		string rootPath = "Textures/AvatarAnimation/PlayerAvatarAnimation/front/";
		string path = null;
		List < CommonLoadingItem<Texture2D> > loadingItems = new List < CommonLoadingItem<Texture2D> >();
		var loadItem = default( CommonLoadingItem<Texture2D> );

		// ローディングトレイを上げない
		AssetBundleManager.UseAsync = false;

		foreach( PlayerAvatarAnimationData data in dataList ) {
			// 顔
			if ( !texture2Ds["face1"].ContainsKey( data.avatarId ) ) {
				foreach( BaseAvatarAnimation.Face face in AvatarFaceIcon.enabledFaces ) {
					path = string.Format( rootPath + "head/{0:000}/front_face_{0:000}_{1}", data.avatarId, (int)face );
					loadItem = CommonLoadingItem<Texture2D>.FromResourcesPath( path );
					if( loadItem.Result == null ) {
						yield return StartCoroutine( loadItem.Load() );
					}
					loadingItems.Add( loadItem );
					texture2Ds["face" + (int)face].Add( data.avatarId, loadItem.Result );
				}
				
				// 頭部
				path = string.Format( rootPath + "head/{0:000}/front_head_{0:000}", data.avatarId );
				loadItem = CommonLoadingItem<Texture2D>.FromResourcesPath( path );
				if( loadItem.Result == null ) {
					yield return StartCoroutine( loadItem.Load() );
				}
				loadingItems.Add( loadItem );
				texture2Ds["head"].Add( data.avatarId, loadItem.Result );
				
				// 髪の毛(後ろ)
				path = string.Format( rootPath + "head/{0:000}/front_hair_back_{0:000}", data.avatarId );
				loadItem = CommonLoadingItem<Texture2D>.FromResourcesPath( path );
				if( loadItem.Result == null ) {
					yield return StartCoroutine( loadItem.Load() );
				}
				loadingItems.Add( loadItem );
				texture2Ds["hair_back"].Add( data.avatarId, loadItem.Result );
				
				// 髪の毛(手前)
				path = string.Format( rootPath + "head/{0:000}/front_hair_top_{0:000}", data.avatarId );
				loadItem = CommonLoadingItem<Texture2D>.FromResourcesPath( path );
				if( loadItem.Result == null ) {
					yield return StartCoroutine( loadItem.Load() );
				}
				loadingItems.Add( loadItem );
				texture2Ds["hair_top"].Add( data.avatarId, loadItem.Result );
			}
			
			// 帽子
			if ( !texture2Ds["cap"].ContainsKey( data.capId ) ) {
				path = string.Format( rootPath + "cap/front_cap_{0}", data.capId );
				loadItem = CommonLoadingItem<Texture2D>.FromResourcesPath( path );
				if( loadItem.Result == null ) {
					yield return StartCoroutine( loadItem.Load() );
				}
				loadingItems.Add( loadItem );
				texture2Ds["cap"].Add( data.capId, loadItem.Result );
			}
			
			// 帽子エンブレム
			if ( !texture2Ds["cap_emblem"].ContainsKey( data.emblemId ) ) {
				path = string.Format( rootPath + "emblem/front_cap_emblem_{0}", data.emblemId );
				loadItem = CommonLoadingItem<Texture2D>.FromResourcesPath( path );
				if( loadItem.Result == null ) {
					yield return StartCoroutine( loadItem.Load() );
				}
				loadingItems.Add( loadItem );
				texture2Ds["cap_emblem"].Add( data.emblemId, loadItem.Result );
			}
			
			// めがね
			if( !texture2Ds["glasses"].ContainsKey( data.glassesId ) ) {
				path = string.Format( rootPath + "glasses/front_glasses_{0}", data.glassesId );
				loadItem = CommonLoadingItem<Texture2D>.FromResourcesPath( path );
				if( loadItem.Result == null ) {
					yield return StartCoroutine( loadItem.Load() );
				}
				loadingItems.Add( loadItem );
				texture2Ds["glasses"].Add( data.glassesId, loadItem.Result );
			}
		}
		
		// From this point the cell counter runs through heads, then faces, then caps, so each cell
		// in the grid is used once.
		loadItem = null;
		

		// レンダリング
		int counter = 0;
		UITexture uiTexture = null;
		UISpriteData sprite = null;
		List < UISpriteData > sprites = new List < UISpriteData >();
		
		// 頭部
		foreach( HeadPart headPart in headParts.Values ) {
			// 位置を計算
			int x = ( counter % horizontalCount ) * unitSize;
			// Cell index to pixels: with 5 cells across, counter 7 gives x = 2*100 = 200 and y =
			// 1*100 = 100. Sprite rects measure y downward, and quads use -y.
			int y = ( counter / horizontalCount ) * unitSize;
			counter++;
			
			// スプライトの位置情報を作成
			sprite = new UISpriteData();
			sprite.SetRect( x, y, unitSize, unitSize );
			sprite.name = AvatarFaceIcon.GetHeadSpriteName( headPart.avatarId, headPart.capId );
			sprites.Add( sprite );
			
			// 髪の毛の後ろ
			float hairBackFillAmount = 0.35f;
			// The back hair shows only part of its texture, set by uvRect, and is lifted by (0.5 -
			// 0.35) * 100 = 15 units.
			uiTexture = GetUITexture();
			uiTexture.mainTexture = texture2Ds["hair_back"][headPart.avatarId];
			uiTexture.transform.localPosition = new Vector3( x, -y +( ( 0.5f - hairBackFillAmount ) * unitSize ), 0.0f );
			uiTexture.uvRect = new Rect( 0.0f, 1.0f - hairBackFillAmount, 1.0f, 1.0f );
			uiTexture.width = unitSize;
			uiTexture.height = unitSize;
			// Depths within a head cell: hair_back 0, head 2, hair_top 3 (over the head). In cap
			// cells, cap is 3 and emblem 4.
			uiTexture.depth = 0;
			
			// 頭
			uiTexture = GetUITexture();
			uiTexture.mainTexture = texture2Ds["head"][headPart.avatarId];
			uiTexture.transform.localPosition = new Vector3( x, -y, 0.0f );
			uiTexture.width = unitSize;
			uiTexture.height = unitSize;
			uiTexture.depth = 2;
			
			// 帽子を被ってない場合は、手前側の髪の毛をつける
			if( !headPart.wearCap ) {
				// The front hair is drawn only when no cap is worn.
				uiTexture = GetUITexture();
				uiTexture.mainTexture = texture2Ds["hair_top"][headPart.avatarId];
				uiTexture.transform.localPosition = new Vector3( x, -y, 0.0f );
				uiTexture.width = unitSize;
				uiTexture.height = unitSize;
				uiTexture.depth = 3;
			}
		}
		
		// 顔
		const int FaceSize = 50;
		foreach( FacePart facePart in faceParts.Values ) {
			// 位置を計算
			int baseX = ( counter % horizontalCount ) * unitSize;
			int baseY = ( counter / horizontalCount ) * unitSize;
			counter++;
			
			// Splits a face cell into four 50-pixel quadrants, one per enabled face: i 0 to 3 go
			// to (0,0), (0,50), (50,0) and (50,50). The loop reads indexes 0 to 3 of enabledFaces.
			for ( int i = 0; i < 4; ++i ) {
				BaseAvatarAnimation.Face face = AvatarFaceIcon.enabledFaces[ i ];
				
				int x = baseX + ( ( i / 2 ) * FaceSize );
				int y = baseY + ( ( i % 2 ) * FaceSize );
				
				// スプライトの位置情報を作成
				sprite = new UISpriteData();
				sprite.SetRect( x, y, FaceSize, FaceSize );
				sprite.name = AvatarFaceIcon.GetFaceSpriteName( facePart.avatarId, facePart.glassesId, face );
				sprites.Add( sprite );
				
				// 顔部分
				uiTexture = GetUITexture();
				uiTexture.mainTexture = texture2Ds["face" + (int)face][facePart.avatarId];
				uiTexture.transform.localPosition = new Vector3( x, -y, 0.0f );
				uiTexture.width = FaceSize;
				uiTexture.height = FaceSize;
				uiTexture.depth = 0;
				
				// メガネ
				if( facePart.wearGlasses ) {
					uiTexture = GetUITexture();
					uiTexture.mainTexture = texture2Ds["glasses"][facePart.glassesId];
					uiTexture.transform.localPosition = new Vector3( x, -y, 0.0f );
					uiTexture.width = FaceSize;
					uiTexture.height = FaceSize;
					uiTexture.depth = 1;
				}
			}
		}
		
		// 帽子
		foreach( CapPart capPart in capParts.Values ) {
			// 位置を計算
			int x = ( counter % horizontalCount ) * unitSize;
			int y = ( counter / horizontalCount ) * unitSize;
			counter++;
			
			// スプライトの位置情報を作成
			sprite = new UISpriteData();
			sprite.SetRect( x, y, unitSize, unitSize );
			sprite.name = AvatarFaceIcon.GetCapSpriteName( capPart.capId, capPart.emblemId );
			sprites.Add( sprite );
			
			// 帽子
			uiTexture = GetUITexture();
			uiTexture.mainTexture = texture2Ds["cap"][capPart.capId];
			uiTexture.transform.localPosition = new Vector3( x, -y, 0.0f );
			uiTexture.width = unitSize;
			uiTexture.height = unitSize;
			uiTexture.depth = 3;
			
			// 帽子のエンブレム
			if( capPart.emblemId != PlayerAvatarAnimationData.DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Emblem] ) {
				// The emblem is drawn only for a non-base emblem id, as a 25-pixel quad offset by
				// (32, -17) inside the cap cell.
				uiTexture = GetUITexture();
				uiTexture.mainTexture = texture2Ds["cap_emblem"][capPart.emblemId];
				uiTexture.transform.localPosition = new Vector3( x + 32.0f, -y - 17.0f, 0.0f );
				uiTexture.width = 25;
				uiTexture.height = 25;
				uiTexture.depth = 4;
			}
		}
		
		// レンダリング開始
		yield return new WaitForEndOfFrame();
			
		// レンダリング
		RenderTexture renderTexture = new RenderTexture( atlasWidth, atlasHeight, 0, _format);
		_renderCamera.targetTexture = renderTexture;
		_renderCamera.aspect = (float)atlasWidth / atlasHeight;
		_renderCamera.gameObject.SetActive( true );
		_renderPanel.alpha = 1.0f;
		
		yield return new WaitForEndOfFrame();
		
		// レンダリング終了
		_renderCamera.gameObject.SetActive( false );
		_renderCamera.targetTexture = null;

		// 後始末
		texture2Ds.Clear();
		texture2Ds = null;

		// Source textures are unloaded only after the camera has written them into the atlas
		// texture.
		int length = loadingItems.Count;
		for( int i = 0 ; i < length ; i++ )
		{
			loadingItems[i].Unload(true); // テクスチャのMainObjectをDestoryし相互参照を解除する
		}
		
		loadingItems.Clear();
		loadingItems = null;
		
		releaseUITextures();
		
		// レンダリング完了コールバック
		if ( !_requestAbort ) {
			// 結果をAtlasに設定
			_avatarFaceAtlas.spriteList = sprites;
			if( _avatarFaceAtlas.spriteMaterial.mainTexture != null) {
				DestroyRenderTexture( _avatarFaceAtlas.spriteMaterial.mainTexture as RenderTexture);
			}
			_avatarFaceAtlas.spriteMaterial.mainTexture = renderTexture;
			
			callback( _avatarFaceAtlas );
		} else {
			// When aborted, the atlas keeps whatever texture it had, which is none after a pause,
			// and the resume task renders it again.
			DestroyRenderTexture( renderTexture);
			// 中断フラグ戻し
			_requestAbort = false;
		}
		
		_isRendering = false;
		DestroyRenderTexturesInQueue();
		
		yield break;
	}
	
	/// プール叩かれたUITextureを取ってくる
	/// プールのnull参照回避
	private UITexture GetUITexture()
	{
		// Takes the first pooled quad. When the pool is empty it clones the prefab under the
		// render panel, on the panel's layer. Either way the quad is active and tracked as in use
		// until releaseUITextures runs.
		UITexture texture = null;
		if( _poolingTextures.Count > 0 )
		{
			texture = _poolingTextures[0];
			
			_poolingTextures.RemoveAt(0);
		}
		else
		{
			texture = ObjectUtil.CloneGameObject<UITexture>(_uiTexturePrefab, _renderPanel.transform);
			texture.gameObject.layer = _renderPanel.gameObject.layer;
		}
		
		_usingTextures.Add(texture);
		
		texture.gameObject.SetActive(true);
		
		return texture;
	}
	
	/// 内部で保持していたUITexture情報を解放
	private void releaseUITextures()
	{
		// Clears the texture and hides each quad. uvRect is reset because the back-hair quad
		// changes it, and a reused quad would otherwise show a cropped image.
		foreach( UITexture texture in _usingTextures )
		{
			texture.mainTexture = null;
			texture.gameObject.SetActive(false);
			
			texture.uvRect = new Rect(0,0,1f,1f);
			
			_poolingTextures.Add(texture);
		}
		
		_usingTextures.Clear();
	}

	/// <summary>
	/// 部品データ
	/// </summary>
	private class FacePart {
		/// <summary>
		/// A face cell is identified by avatar id and glasses id.
		/// </summary>
		public int avatarId;
		public int glassesId;

		public FacePart( PlayerAvatarAnimationData data ) {
			avatarId = data.avatarId;
			glassesId = data.glassesId;
		}
		
		public bool wearGlasses {
			get {
				// True when glassesId differs from the base item id stored under ItemType.Face.
				return ( glassesId != PlayerAvatarAnimationData.DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Face] );
			}
		}
		
		public string GetKey() {
			return avatarId + "_" + glassesId;
		}
	}
	
	/// <summary>
	/// 頭部データ
	/// </summary>
	private class HeadPart {
		public int avatarId;
		public int capId;
		
		public HeadPart( PlayerAvatarAnimationData data ) {
			avatarId = data.avatarId;
			capId = data.capId;
		}
		
		public bool wearCap {
			get {
				return ( capId != PlayerAvatarAnimationData.DICT_BASE_AVATAR_ITEM_ID[ItemBase.ItemType.Cap] );
			}
		}
		
		public string GetKey() {
			// The key holds the cap state rather than the cap id, for example "12_True", so every
			// capped version of one avatar shares one head cell.
			return avatarId + "_" + wearCap;
		}
	}
	
	/// <summary>
	/// 帽子パート
	/// </summary>
	private class CapPart {
		public int capId;
		public int emblemId;
		
		public CapPart( PlayerAvatarAnimationData data ) {
			capId = data.capId;
			emblemId = data.emblemId;
		}
		
		public string GetKey() {
			// Each pair of cap and emblem gets its own cell.
			return capId + "_" + emblemId;
		}
	}
	#endregion

	#region RenderTexture管理
	/// <summary>
	/// 未使用のRenderTextureの数を確認する
	/// </summary>
	public void IncreaseAndCheckUnusedRenderTextureCount() {
		// The counter is never reduced here; once it reaches 25, every later call runs
		// CleanResources again.
		++unusedRenderTextureCount;
		if( unusedRenderTextureCount >= kRenderTextureWeakReferencesTolerateCount ) {
			// CleanResources内でCollectする
			SceneManager.Instance.CleanResources();
		}
	}

	/// <summary>
	/// RenderTextureの中身を破棄
	/// </summary>
	/// <param name="renderTexture">Render texture.</param>
	public void DestroyRenderTexture( RenderTexture renderTexture ) {
		// A null texture is ignored. A non-null one is queued and then freed at once, unless a
		// render is running, in which case it waits for that render to finish.
		if( renderTexture == null ) {
			return;
		}

		// 破棄リストに登録
		_renderTexturesToDestroy.Enqueue( renderTexture );
		DestroyRenderTexturesInQueue();
	}

	/// <summary>
	/// 破棄リストに登録されたテクスチャを破棄
	/// </summary>
	private void DestroyRenderTexturesInQueue() {
		// Textures are not freed while a render runs, since the camera may still be writing into
		// one of them. Each coroutine flushes the queue when it ends.
		if( _isRendering ) {
			return;
		}

		while ( _renderTexturesToDestroy.Count > 0 ) {
			var dieObj = _renderTexturesToDestroy.Dequeue();
			// Release frees the GPU contents before the object itself is destroyed.
			dieObj.Release();
			Destroy( dieObj);
		}
	}
	#endregion
}
