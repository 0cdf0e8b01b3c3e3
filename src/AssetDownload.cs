using UnityEngine;
using System.Collections;

public delegate void EndQuery<T>(T response);
public interface IQuery<T> {
    IEnumerator Begin();
    EndQuery<T> OnConnected { get; set; }
    EndQuery<string> OnError { get; set; }
}

/// <summary>
/// Asset download.
/// </summary>
public class AssetDownload : IQuery<AssetBundle> {
    private readonly string _toDownload = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="AssetDownload"/> class.
    /// </summary>
    /// <param name="toDownload">The download request for the asset bundle.</param>
    public AssetDownload(string toDownload) {
        _toDownload = toDownload;
    }

    public IEnumerator Begin() {
        WWW download = null;
        if(_toDownload.IndexOf("file://") == 0 || _toDownload.IndexOf("http://") == 0) {
            download = new WWW(_toDownload);
        } else if(Application.platform == RuntimePlatform.OSXWebPlayer
        || Application.platform == RuntimePlatform.WindowsWebPlayer) {
            download = new WWW("../AssetBundles/" + _toDownload);
        } else if (Application.platform == RuntimePlatform.OSXEditor
        || Application.platform == RuntimePlatform.WindowsEditor) {
            download = new WWW("file://" + Application.dataPath + "/../AssetBundles/" + _toDownload);
        }

        // On platforms other than the web player and editor a plain name has no location, which
        // is reported as an error.
        if(download == null) {
            if(OnError != null) OnError("No asset bundle location for " + _toDownload + " on " + Application.platform);
            yield break;
        }
        yield return download;

        // OnConnected is reached only when there is no error.
        if(!string.IsNullOrEmpty(download.error)) {
            if(OnError != null) OnError(download.error);
        }else if(OnConnected != null){
            OnConnected(download.assetBundle);

        }
    }

    public EndQuery<AssetBundle> OnConnected { get; set; }
    public EndQuery<string> OnError { get; set; }

}
