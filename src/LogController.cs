/*
 * An in-game debug console that keeps a newest-first text log shown on a label and opens its panel
 * when the Menu key or a hidden button is held. It also parses commands typed on submit. Commands
 * switch logging and service callbacks, change game tuning values and grant currency. "msg" sends
 * a reflected method call, with a parsed argument, to a named GameObject through SendMessage.
 * While the player types, Update watches the input length and builds suggestion buttons from scene
 * objects, component methods or enum values; clicking one routes back through Suggest. Log does
 * nothing until Awake has set the static instance, while Suggest and loadDefaultSuggestions
 * dereference it directly.
 */
using UnityEngine;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Linq.Expressions;
using System.Linq;
using System;
using System.Collections.Generic;

public class LogController : MonoBehaviour
{
    /// <summary>
    /// Set by the most recent Awake. GetInstance warns but still returns null before then.
    /// </summary>
    private static LogController _instance;
    public bool _setLog = true;
    /// <summary>
    /// True between hiddenLogPressTrue and hiddenLogPressFalse; Update treats it the same as
    /// holding Menu.
    /// </summary>
    private bool _hiddenLogPressed = false;
    /// <summary>
    /// Armed by a fresh press and disarmed once the log opens, so one continuous hold opens the log
    /// only once.
    /// </summary>
    private bool _startPollLog = false;

    /// <summary>
    /// When true, each logged line is also echoed to the Unity console with a prefix.
    /// </summary>
    public static bool logInConsole = true;

    public GameObject logDisplay;
    public bool _showLog = false;
    /// <summary>
    /// Shared buffer with the newest line first, copied whole to uiLabel_log on every Log call.
    /// </summary>
    private static StringBuilder log = new StringBuilder();
    public UILabel uiLabel_log;
    public UILabel uiLabel_message;
    public UIInput uiInput;
    /// <summary>
    /// Seconds the current press has been held while the log is closed.
    /// </summary>
    float logPressTimer = 0;

    public UIGrid suggestionParent;
    public UnityEngine.Object suggestionPrefab;

    /// <summary>
    /// Names of methods found on the suggestion grid's own components. Method suggestions skip
    /// these, which mostly hides members every component inherits.
    /// </summary>
    List<string> avoidSuggestions = new List<string>();

    public static LogController GetInstance() 
    {
        if (_instance == null)
        {
            Debug.LogWarning("LogController uninitialized");
        }

        return _instance;
    }

    void Awake()
    {
        _instance = this;

        _logCallback = new MunerisLogCallback();
        Muneris.Muneris.RemoveCallback(_logCallback);
        Muneris.Muneris.AddCallback(_logCallback);
        // The panel starts in whatever state _showLog was given in the inspector.
        _instance.logDisplay.gameObject.SetActive(_showLog);
        DontDestroyOnLoad(this);

        // Requires suggestionParent to be assigned before Awake.
        avoidSuggestions = GetAllMethods(suggestionParent.gameObject);
    }

    void Update()
    {
        // Holding Menu or the hidden button adds up frame time; once it passes one second while
        // the log is closed and a press is armed, the log opens.
        if (Input.GetKey(KeyCode.Menu) || _hiddenLogPressed)
        {
            if (!_showLog && _startPollLog)
            {
                logPressTimer += Time.deltaTime;
                if (logPressTimer > 1)
                {
                    
                    // Disarms polling so holding on after the log opens does not toggle it again.
                    _startPollLog = false;
                    toggleLog();
                    logPressTimer = 0;
                }
            }
        }

        // Each new Menu press restarts the hold timer.
        if (Input.GetKeyDown(KeyCode.Menu))
        {
            _startPollLog = true;
            logPressTimer = 0;
        }

        // Runs after the arming step, so a press while the log is open closes it at once and also
        // clears the flag armed above in the same frame.
        if (Input.GetKeyDown(KeyCode.Menu) && _showLog)
        {
                
            toggleLog();
            logPressTimer = 0;
            _startPollLog = false;
        }

        // Suggestions are only recomputed on frames where the input length changed.
        if (_lastInputLength != uiInput.label.text.Length)
        {
            if (uiInput.label.text.Length > 1)
            {
                // after a spacebar, load suggestions
                if (uiInput.label.text[uiInput.label.text.Length - 1] == ' ' && 
                    uiInput.label.text[uiInput.label.text.Length - 2] != ' ')
                {
                    // A single trailing space after a word, for example "msg ", starts the next
                    // stage of suggestions.
                    loadSuggestions(uiInput.label.text);
                }
            }
            else if (_lastInputLength != 1 &&
                     uiInput.label.text.Length == 1)
            {
                if (uiInput.label.text[uiInput.label.text.Length - 1] == '/' ||
                    uiInput.label.text[uiInput.label.text.Length - 1] == ' ')
                {
                    // Typing a lone '/' or space into an empty field shows the default command
                    // list; other single characters change nothing.
                    loadDefaultSuggestions();
                }
            }
            else
            {
                // Reached when the input has been cleared to empty.
                removeSuggestions();
            }
        }

        // Kept for the length comparison on the next frame.
        _lastInputLength = uiInput.label.text.Length;
    }

    public static void Log(string key)
    {
        if (_instance == null) {
            // Lines logged before Awake are dropped.
            return;
        }
        if (!_instance._setLog) { 
            return; 
        }
        if (log.Length > 500 * 10)
        {
            // Past 5000 characters the whole buffer is cleared rather than trimmed, so older lines
            // are lost at once.
            log.Length = 0;
            log.Capacity = 0;
        }
        // The key goes to the front and a newline right after it: with "b\n" in the buffer,
        // Log("a") gives "a\nb\n".
        log.Insert(0, key);
        log.Insert(key.Length, "\n");

        if (_instance != null)
        {
            _instance.uiLabel_log.text = log.ToString();
        }
        if (logInConsole)
        {
            Debug.Log("[LogController] " + key);
        }
    }

    public void toggleLog()
    {
        _showLog = !_showLog;
        _instance.logDisplay.gameObject.SetActive(_showLog);
    }

    /// <summary>
    /// Mirrors the Menu key for a hidden button. The first call of a hold arms the timer, or closes
    /// the log at once if it is open. Later calls while held do nothing, because _hiddenLogPressed
    /// stays true until hiddenLogPressFalse.
    /// </summary>
    void hiddenLogPressTrue()
    {
        if (!_hiddenLogPressed)
        {
            _startPollLog = true;
        }
        if (!_hiddenLogPressed && _showLog)
        {
            toggleLog();
            logPressTimer = 0;
            _startPollLog = false;
        }
        _hiddenLogPressed = true;
    }

    void hiddenLogPressFalse()
    {
        // Releasing stops the hold from counting and restarts the timer for the next press.
        _hiddenLogPressed = false;
        logPressTimer = 0;
    }

    void OnSubmit()
    {
        // The label text ends with the input caret, which is stripped before matching and parsing.
        string msg = uiLabel_message.text.Substring(0, uiLabel_message.text.Length - uiInput.caratChar.Length);
        // Exact-match commands are tested first, then substring ones in order. A message
        // containing an earlier keyword, for example "msg X setspeed 2", is taken by that earlier
        // branch, because "msg" is tested last.
        Log("onSubmit: " + msg);

        // message processing
        if (msg == "log on")
        {
            // Removing before adding keeps this object's callback from being added a second time.
            Muneris.Muneris.RemoveCallback(_logCallback);
            Muneris.Muneris.AddCallback(_logCallback);
            _setLog = true;
            Log("turned logging on");
        }
        else if (msg == "log off")
        {
            // Logged before logging is switched off so the message is still recorded.
            Log("turned logging off");
            Muneris.Muneris.RemoveCallback(_logCallback);
            _setLog = false;
        }
        else if (msg == "muneris on")
        {
            Log("turned muneris functions on");
            MunerisController.GetInstance().enabled = true;
        }
        else if (msg == "muneris off")
        {
            Log("turned muneris functions off");
            MunerisController.GetInstance().enabled = false;
        }
        else if (msg == "flurry on")
        {
            Log("turned flurry functions on");
            FlurryController.enabled = true;
        }
        else if (msg == "flurry off")
        {
            Log("turned flurry functions off");
            FlurryController.enabled = false;
        }
        else if (msg.Contains("speed")) 
        {
            // Splits on spaces or '|', and needs exactly two tokens: "speed 1.5" or "speed|1.5"
            // both set 1.5. A value that does not parse is ignored without a message.
            string[] spl = msg.Split(new char[]{' ', '|'});
            if (spl.Length == 2)
            {
                float speed = 1;
                if (float.TryParse(spl[1], out speed))
                {
                	GlobalSettings.GetInstance().setSpeed(speed);
                    Log("setting speed: " + speed);
                }
            }
        }
        else if (msg.Contains("difficulty_inc"))
        {
            string[] spl = msg.Split(new char[]{' ', '|'});
            if (spl.Length == 2)
            {
                float diff = 2.5f;
                if (float.TryParse(spl[1], out diff))
                {
                    RoadController.GetInstance().c_setDiffLerp(diff);
                    Log("setting difficulty interpolation: " + diff);
                }
            }
        }
        else if (msg.Contains("difficulty_start"))
        {
            string[] spl = msg.Split(new char[]{' ', '|'});
            if (spl.Length == 2)
            {
                int diff = 9;
                if (int.TryParse(spl[1], out diff))
                {
                    // The difficulty type is set to I_Tile before the start value is applied.
                    RoadController.GetInstance().c_setDiffType(RoadCell.cellType.I_Tile);
                    RoadController.GetInstance().c_setDiffStartVal(diff);
                    Log("setting difficulty: " + diff);
                }
            }
        }
        else if (msg.Contains("has_obstacle_space"))
        {
            string[] spl = msg.Split(new char[]{' ', '|'});
            if (spl.Length == 2)
            {
                bool val = true;
                // bool.TryParse accepts "true" or "false" in any letter case.
                if (bool.TryParse(spl[1], out val))
                {
                    RoadController.GetInstance().alwaysITilesBetweenObstacles = val;
                    Log("alwaysITilesBetweenObstacles: " + val);
                }
            }
        }
        else if (msg.Contains("add coins")) 
        {
            string[] spl = msg.Split(new char[]{' ', '|'});
            // Needs three tokens, as in "add coins 100", which passes 100; nothing is logged for
            // this command.
            if (spl.Length == 3)
            {
                int val = 0;
                if (int.TryParse(spl[2], out val))
                {
                    GameController.d_OnVenderPointsReceived(val);
                }
            }            
        }
        else if (msg.Contains("add gems"))
        {
            string[] spl = msg.Split(new char[]{' ', '|'});
            if (spl.Length == 3)
            {
                int val = 0;
                if (int.TryParse(spl[2], out val))
                {
                    GameController.d_OnGemReceived(val);
                }
            }
        }
        else if (msg == "pause 1")
        {
            Log("instant resume");
            // Exact strings only, so "pause 3" matches no branch.
            GameController.d_setPauseMode(1);
        }
        else if (msg == "pause 2")
        {
            Log("resume count down");
            GameController.d_setPauseMode(2);
        }

        else if (msg.Contains("msg"))
        {
            // Format is "msg <GameObject> <Method> [argument]"; with fewer than three tokens
            // nothing happens.
            string[] spl = msg.Split(new char[]{' ', '|'});

            // message to gameobject
            if (spl.Length >= 3)
            {
                string gameObjectName = spl[1];
                GameObject gameObject = GameObject.Find(gameObjectName);
                if (gameObject == null)
                {
                    Log("game object not found: " + gameObjectName);
                    return;
                }

                // Collects every public method with that name and at most one parameter from every
                // component, so overloads and same-named methods on different components are all
                // candidates.
                Component[] components = gameObject.GetComponents<Component>();
                List<MethodInfo> methods = new List<MethodInfo>();
                foreach (Component comp in components)
                {
                    MethodInfo[] mInfo = comp.GetType().GetMethods();
                    foreach (MethodInfo m in mInfo)
                    {
                        if (m.Name == spl[2] && m.GetParameters().Length <= 1)
                        {
                            methods.Add(m);
                        }
                    }
                }
                if (methods.Count == 0)
                {
                    Log("method " + spl[2] + " not found from " + spl[1]);
                    return;
                }
                // One holder per supported type; the one matching the chosen overload becomes p
                // after the loop.
                bool methodFound = false;
                object p = null;
                int p_int = 0;
                float p_float = 0;
                string p_string = string.Empty;
                bool p_bool = false;
                MethodInfo matchedMethod = null;
                foreach (MethodInfo method in methods)
                {
                    ParameterInfo[] parameters = method.GetParameters();
                    if (spl.Length == 3)
                    {
                        // With no argument, the first parameterless candidate wins and
                        // one-parameter candidates are skipped.
                        if (parameters.Length == 0)
                        {
                            matchedMethod = method;
                            methodFound = true;
                            break;
                        }
                    }
                    else if (parameters.Length == 1)
                    {
                        // With an argument, each one-parameter candidate is tried in turn until
                        // one whose parameter type accepts the text is found.
                        methodFound = true;
                        matchedMethod = method;

                        // The argument is everything after the method name, so it can hold spaces.
                        // Example: "msg Player Say hi there" passes "hi there".
                        int strIndex = spl[0].Length + spl[1].Length + spl[2].Length + 3;
                        string m = msg.Substring(strIndex);
                        Log("param type is " + parameters[0].ParameterType.ToString());
                        if (parameters[0].ParameterType == typeof(int))
                        {
                            if (!int.TryParse(m, out p_int))
                            {
                                methodFound = false;
                            }
                        }
                        else if (parameters[0].ParameterType == typeof(float))
                        {
                            if (!float.TryParse(m, out p_float))
                            {
                                methodFound = false;
                            }
                        }
                        else if (parameters[0].ParameterType == typeof(string))
                        {
                            // A string parameter always matches, so it wins over any overload
                            // listed after it.
                            p_string = m;
                        }
                        else if (parameters[0].ParameterType == typeof(bool))
                        {
                            if (!bool.TryParse(m, out p_bool))
                            {
                                methodFound = false;
                            }
                        }
                        else if (parameters[0].ParameterType.IsEnum)
                        {
                            // Case is ignored here. A name that is not a member of the enum falls
                            // through to the next overload.
                            object e;
                            if (Enum.TryParse(parameters[0].ParameterType, m, true, out e))
                            {
                                methodFound = true;
                                p = e;
                            }
                            else
                            {
                                methodFound = false;
                            }
                        }
                        else if (parameters[0].ParameterType == typeof(object))
                        {
                            // An object parameter takes a type suffix: "5:int" passes a boxed 5,
                            // "true:bool" a bool, "1.5:float" a float; any other text is passed as
                            // a string.
                            if (m.EndsWith(":bool")) {
                                Log("try parse : " + m.Substring(0, m.Length - 5));
                                if (!bool.TryParse(m.Substring(0, m.Length - 5), out p_bool)) 
                                {
                                    methodFound = false; 
                                } else { p = p_bool; }
                            }
                            else if (m.EndsWith(":int"))
                            {
                                if (!int.TryParse(m.Substring(0, m.Length - 4), out p_int)) 
                                {
                                    methodFound = false; 
                                } else { p = p_int; }
                            }
                            else if (m.EndsWith(":float"))
                            {
                                if (!float.TryParse(m.Substring(0, m.Length - 6), out p_float)) 
                                {
                                    methodFound = false; 
                                } else { p = p_float; }
                            }
                            else {
                                p_string = m;
                                p = p_string;    
                            }
                            
                        }
                        else
                        {
                            // Parameter types not listed above cannot be called from the console.
                            methodFound = false;
                        }
                    }

                    if (methodFound)
                    {
                        Log("matched method: " + matchedMethod.Name + ", p: " + parameters);
                        break;
                    }
                }

                if (!methodFound)
                {
                    Log("signature mismatch in method " + spl[2]);
                    return;
                }

                // int, float, string and bool values are copied into p here; enum and object
                // values were already placed in p inside the loop.
                if (spl.Length > 3)
                {
                    ParameterInfo[] parameters = matchedMethod.GetParameters();
                    if (parameters[0].ParameterType == typeof(int))
                    {
                        p = p_int;
                    }
                    else if (parameters[0].ParameterType == typeof(float))
                    {
                        p = p_float;
                    }
                    else if (parameters[0].ParameterType == typeof(string))
                    {
                        p = p_string;
                    }
                    else if (parameters[0].ParameterType == typeof(bool))
                    {
                        p = p_bool;
                    }
                    else if (parameters[0].ParameterType == typeof(object))
                    {
                        // p is already determined
                    }
                }                

                Log("sending message to " + spl[1] + ": " + spl[2] + ", p:" + (p == null ? "None" : p.ToString()));
                // SendMessage looks up the method by name on every component of the object, so the
                // matched MethodInfo only decides whether an argument is passed.
                if (matchedMethod.GetParameters().Length == 0)
                {
                    gameObject.SendMessage(matchedMethod.Name, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    gameObject.SendMessage(matchedMethod.Name, p, SendMessageOptions.DontRequireReceiver);                                    
                }
            }
        }
    }

    public void i_Log(string s)
    {
        // Instance wrapper around the static Log, so the msg command or other SendMessage callers
        // can write to the log.
        Log(s);
    }
    
    /// <summary>
    /// Logs the methods that msg can target, each as name or "name: type". The log is newest first,
    /// so the last one found appears at the top.
    /// </summary>
    public void LogAllMethods(string gameObject)
    {
        GameObject obj = null;
        if ((obj = GameObject.Find(gameObject)) == null)
        {
            Log("Game object not found");
            return;
        }

        Component[] components = obj.GetComponents<Component>();
        List<MethodInfo> methods = new List<MethodInfo>();
        foreach (Component comp in components)
        {
            MethodInfo[] mInfo = comp.GetType().GetMethods();
            foreach (MethodInfo m in mInfo)
            {
                if (m.GetParameters().Length <= 1)
                {
                    if (m.GetParameters().Length == 0)
                    {
                        Log(m.Name);
                    }
                    else
                    {
                        ParameterInfo[] p = m.GetParameters();
                        Log(m.Name + ": " + p[0].ParameterType.ToString());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns names only, with duplicates across components or overloads kept.
    /// </summary>
    public List<string> GetAllMethods(GameObject obj)
    {
        Component[] components = obj.GetComponents<Component>();
        List<string> methods = new List<string>();
        foreach (Component comp in components)
        {
            MethodInfo[] mInfo = comp.GetType().GetMethods();
            foreach (MethodInfo m in mInfo)
            {
                if (m.GetParameters().Length <= 1)
                {
                    methods.Add(m.Name);
                }
            }
        }
        return methods;
    }

    public static IEnumerable<MethodInfo> GetMethodsBySig(Type type, Type returnType, params Type[] parameterTypes)
    {
        // The filter is lazy, so it runs when the result is enumerated. Return and parameter types
        // must match exactly; a null or empty parameterTypes matches only parameterless methods.
        return type.GetMethods().Where(m =>
        {
            if (m.ReturnType != returnType)
            {
                return false;
            }
            var parms = m.GetParameters();
            if ((parameterTypes == null || parameterTypes.Length == 0))
            {
                return parms.Length == 0;
            }
            if (parms.Length != parameterTypes.Length)
            {
                return false;
            }
            for (int i = 0; i < parameterTypes.Length; i++)
            {
                if (parms[i].ParameterType != parameterTypes[i])
                {
                    return false;
                }
            }
            return true;
        });
    }

    bool _hasInputFocus;
    /// <summary>
    /// Input length seen on the previous frame.
    /// </summary>
    int _lastInputLength = 0;
    MunerisLogCallback _logCallback;

    public static void Suggest(string message)
    {
        // Changing the text changes its length, so on the next Update a suggestion ending in a
        // space, such as "msg ", leads straight to the next stage of suggestions.
        _instance.uiInput.text = message;
        _instance.removeSuggestions();
    }
    void loadSuggestions(string text)
    {
        List<string> suggestions = new List<string>();
        List<string> displaySuggestions = new List<string>();

        // Only msg commands get context suggestions; for anything else the empty lists make
        // updateSuggestions clear the buttons.
        if (text.Contains("msg"))
        {
            // The trailing space adds an empty last token: "msg " gives 2 tokens (object stage),
            // "msg Player " gives 3 (method stage), "msg Player SetMode " gives 4 (enum value
            // stage).
            string[] spl = uiLabel_message.text.Split(new char[]{' ', '|'});

            // select gameobject targets
            if (spl.Length == 3 || spl.Length == 4)
            {
                string gameObjectName = spl[1];
                GameObject gameObject = GameObject.Find(gameObjectName);

                // gameobject exists
                if (gameObject != null)
                {
                    Component[] components = gameObject.GetComponents<Component>();
                    List<MethodInfo> methods = new List<MethodInfo>();

                    // compile list of methods
                    foreach (Component comp in components)
                    {
                        MethodInfo[] mInfo = comp.GetType().GetMethods();
                        foreach (MethodInfo m in mInfo)
                        {

                            // using methods to select
                            if (spl.Length == 3)
                            {
                                if (m.GetParameters().Length <= 1 && !avoidSuggestions.Contains(m.Name))
                                {
                                    // Methods that take an argument get a trailing space, so
                                    // picking one moves straight on to the value stage.
                                    suggestions.Add(text + m.Name + (m.GetParameters().Length == 0 ? string.Empty : " "));
                                    displaySuggestions.Add(m.Name + (m.GetParameters().Length == 0 ? string.Empty : ": " + m.GetParameters()[0].ParameterType.ToString() + " "));
                                }
                            }
                            // using parameter to select
                            else if (m.GetParameters().Length == 1 && m.Name == spl[2])
                            {
                                ParameterInfo[] param = m.GetParameters();
                                // Only enum parameters get value suggestions, one per enum member
                                // name.
                                if (param[0].ParameterType.IsEnum)
                                {
                                    Array enumVals = System.Enum.GetValues(param[0].ParameterType);
                                    System.Collections.IEnumerator e = enumVals.GetEnumerator();
                                    e.Reset();
                                    while (e.MoveNext())
                                    {
                                        suggestions.Add(text + e.Current.ToString());
                                        displaySuggestions.Add(e.Current.ToString());
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    Log("game object not found: " + gameObjectName);
                }

                
            }
            // select gameobject
            else if (spl.Length == 2)
            {
                // Offers only active objects whose name contains "Controller", plus a fixed
                // GlobalSettings entry.
                UnityEngine.Object[] objs = GameObject.FindObjectsOfType(typeof(GameObject));
                for (int i = 0; i < objs.Length; i++)
                {
                    string objName = (objs[i] as GameObject).name;
                    if (objName.Contains("Controller"))
                    {
                        suggestions.Add(text + objName + " ");
                        displaySuggestions.Add(objName);
                    }
                }
                suggestions.Add(text + "GlobalSettings ");
                displaySuggestions.Add("GlobalSettings");
            }
        }

        updateSuggestions(suggestions, displaySuggestions);
    }

    public static void loadDefaultSuggestions()
    {
        _instance.removeSuggestions();
        List<string> suggestions = new List<string>();

        // Entries that need an argument end in a space. Picking "msg " leads on to object
        // suggestions, while picking "speed " clears the list, because loadSuggestions only
        // handles msg.
        suggestions.Add("muneris on");
        suggestions.Add("muneris off");
        suggestions.Add("flurry on");
        suggestions.Add("flurry off");
        suggestions.Add("speed ");
        suggestions.Add("add coins ");
        suggestions.Add("add gems ");
        suggestions.Add("pause 1");
        suggestions.Add("pause 2");
        suggestions.Add("difficulty_inc ");
        suggestions.Add("difficulty_start ");             
        suggestions.Add("has_obstacle_space ");              
        suggestions.Add("msg ");

        // The same list serves as inserted text and as label text.
        _instance.updateSuggestions(suggestions, suggestions);
    }

    void updateSuggestions(List<string> sug, List<string> dis)
    {
        // Keys are display strings, so a duplicate, such as two components with a method of the
        // same name, is listed once.
        SortedList<string, string> sug_dis = new SortedList<string, string>();
        for (int i = 0; i < dis.Count; i++)
        {
            // A later entry with the same display text overwrites the earlier one's inserted text.
            sug_dis[dis[i]] = sug[i];
        }

        // Old buttons are cleared before new ones are added, so each call fully replaces the list.
        removeSuggestions();

        // iterate over the list in alphabetical order
        foreach (KeyValuePair<string, string> entry in sug_dis)
        {
            GameObject thisSug = (GameObject)Instantiate(suggestionPrefab);
            thisSug.transform.parent = suggestionParent.transform;
            LogSuggestionButton sugButton = thisSug.GetComponent<LogSuggestionButton>();
            sugButton.SetMessage(entry.Value, entry.Key);
            // Position, scale and rotation are reset after parenting, since reparenting keeps the
            // prefab's world transform.
            sugButton.transform.localPosition = new Vector3(0, 0, -10);
            sugButton.transform.localScale = new Vector3(1, 1, 1);
            sugButton.transform.localRotation = Quaternion.Euler(0, -180, -180);
        }
        // Tells the grid to lay out its new children.
        suggestionParent.repositionNow = true;
    }

    void removeSuggestions()
    {
        List<GameObject> objs = new List<GameObject>();
        foreach (Transform tf in suggestionParent.transform)
        {
            // Children are collected first because destroying them while iterating the transform
            // would change the collection being walked.
            objs.Add(tf.gameObject);
        }
        for (int i = 0; i < objs.Count; i++)
        {
            // Immediate destruction removes the children before the grid repositions in this
            // frame.
            GameObject.DestroyImmediate(objs[i]);
        }

        suggestionParent.repositionNow = true;
    }
}
