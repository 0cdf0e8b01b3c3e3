using UnityEngine;

/// <summary>
/// Connection component.
/// </summary>
public class ConnectionComponent : MonoBehaviour {

    public bool _showDebug = false;

    private ConnectionState _currentState = ConnectionState.Idle;
    private float _timer = 0f;
    public float _timeout = 1f;

    private bool _isDev {
        get {
            if(Application.isEditor) {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Begins querying for the asset bundle.
    /// The OnDone callback is called after the query is done.
    /// </summary>
    /// <param name="query">Query.</param>
    public void BeginQuery<T>(IQuery<T> query, EndQuery<T> onDone) {
        _currentState = ConnectionState.Connecting;
        _timer = 0f;
        // The caller's callback is added before the internal one, so onDone runs before the state
        // becomes Done.
        query.OnConnected += onDone;
        query.OnConnected += OnConnected;

        query.OnError += OnError;

        StartCoroutine(query.Begin());
    }

    public void OnError(string message) {

    }

    /// <summary>
    /// Connecting switches to Done either on success or once the timer passes _timeout seconds; each
    /// query starts the timer from zero.
    /// </summary>
    private void Update() {
        if(_currentState == ConnectionState.Connecting) {
            _timer += Time.smoothDeltaTime;

            if(_timer > _timeout) {
                _currentState = ConnectionState.Done;
            }
        }

        // The D key toggles the debug flag only in the editor.
        if(_isDev) {
            if(Input.GetKeyDown(KeyCode.D)) {
                _showDebug = !_showDebug;
            }
        }
    }

    private void OnConnected<T>(T response) {
        _currentState = ConnectionState.Done;
    }

    private enum ConnectionState {
        Idle,
        Connecting,
        Done
    }
}
