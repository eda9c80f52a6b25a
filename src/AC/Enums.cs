/*
 * Declares the option sets of the AC namespace as plain enums, each a closed list of named choices
 * such as menu layouts, animation engines, movement methods and variable types. Nothing here has
 * behaviour; a value only takes meaning where other code compares or switches on it. Nearly every
 * enum numbers its members by position from zero, so the first listed member is also the default
 * value of an unset field of that type. Only AnimPlayModeBase and BoolValue assign their numbers
 * explicitly.
 */
namespace AC {
    public enum AC_2DFrameFlipping { None, LeftMirrorsRight, RightMirrorsLeft }
    public enum AC_ButtonClickType { TurnOffMenu, Crossfade, OffsetInventory, RunActionList, CustomScript, OffsetJournal, SimulateInput }
    public enum AC_CycleType { Language, CustomScript, Variable }
    /// <summary>
    /// None takes 0 here, so Up is 1, Down 2, Left 3 and Right 4.
    /// </summary>
    public enum AC_Direction { None, Up, Down, Left, Right }
    public enum AC_InputType { AlphaNumeric, NumbericOnly }
    public enum AC_InteractionMethod { ContextSensitive, ChooseInteractionThenHotspot, ChooseHotspotThenInteraction }
    /// <summary>
    /// Seven members, numbered from Default at 0 to PlayerToContainer at 6.
    /// </summary>
    public enum AC_InventoryBoxType { Default, HostpotBased, CustomScript, DisplaySelected, DisplayLastSelected, Container, PlayerToContainer }
    public enum AC_LabelType { Normal, Hotspot, DialogueLine, DialogueSpeaker, DialoguePortrait, GlobalVariable }
    public enum AC_NavigationMethod { UnityNavigation, meshCollider, PolygonCollider }
    public enum AC_OnOff { On, Off }
    public enum AC_PathType { Loop, PingPong, ForwardOnly, IsRandom }
    /// <summary>
    /// Aligned is 1 here but 0 in AC_PositionType2, so the two enums cannot be converted into each
    /// other by casting their integer values.
    /// </summary>
    public enum AC_PositionType { Centred, Aligned, Manual, FollowCursor, AppearAtCursorAndFreeze, OnHotspot, AboveSpeakingCharacter }
    public enum AC_PositionType2 { Aligned, Absolute, RelativeToMenuSize }
    public enum AC_SaveListType { Save, Load }
    public enum AC_ShiftInventory { ShiftLeft, ShiftRight }
    public enum AC_SizeType { Automatic, Manual, Absolute }
    public enum AC_SliderType { Speech, Music, SFX, CustomScript, Variable }
    public enum AC_TextType { Speech, Hotspot, DialogueOption, InventoryItem, CursorIcon, MenuElement, HotspotPrefix, JournalEntry }
    public enum AC_ToggleType { Subtitles, CustomScript, Variable }
    public enum ActionListType { PauseGameplay, RunInBackground }
    public enum AnimMethod { PlayCustom, StopCustom, BlendShape }
    /// <summary>
    /// ChangeParameterValue is 0 in both this enum and AnimMethodMecanim, but PlayCustom is 2 here
    /// and 1 there, so a cast of AnimMethodMecanim.PlayCustom to this type gives SetStandard.
    /// </summary>
    public enum AnimMethodCharMecanim { ChangeParameterValue, SetStandard, PlayCustom }
    public enum AnimMethodMecanim { ChangeParameterValue, PlayCustom, BlendShape }
    public enum AnimPlayMode { PlayOnce, PlayOnceAndClamp, Loop }
    /// <summary>
    /// PlayOnceAndClamp = 1 and Loop = 2 match those members' positions in AnimPlayMode, so
    /// (AnimPlayMode)AnimPlayModeBase.Loop is AnimPlayMode.Loop; no member is 0, so
    /// default(AnimPlayModeBase) is not a named value.
    /// </summary>
    public enum AnimPlayModeBase { PlayOnceAndClamp = 1, Loop = 2 }
    public enum AnimStandard { Idle, Walk, Run, Talk }
    public enum AnimatedCameraType { PlayWhenActive, SyncWithTargetMovement }
    public enum AnimationEngine { Legacy, Sprites2DToolkit, SpritesUnity, Mecanim, SpritesUnityComplex }
    public enum AppearType { Manual, MouseOver, DuringConversation, OnInputKey, OnInteraction, OnHotspot, WhenSpeechPlays, DuringGameplay, OnContainer }
    public enum ArrowPromptType { KeyOnly, ClickOnly, KeyAndClick }
    public enum AutoManual { Automatic, Manual }
    /// <summary>
    /// True is listed first but set to 1, and False is 0, so an unset field of this type reads
    /// False.
    /// </summary>
    public enum BoolValue { True = 1, False = 0 }
    public enum CameraLocConstrainType { TargetX, TargetZ, TargetAcrossScreen, TargetIntoScreen, SideScrolling }
    public enum CameraPerspective { TwoD, TwoPointFiveD, ThreeD }
    public enum CameraRotConstrainType { TargetX, TargetZ, TargetAcrossScreen, TargetIntoScreen, LookAtTarget }
    public enum CancelInteractions { CursorLeavesMenus, ClickOffMenu }
    /// <summary>
    /// Up is 0 here and Right 3, one below the same names in AC_Direction, so casting between the
    /// two shifts every direction by one.
    /// </summary>
    public enum CharDirection { Up, Down, Left, Right }
    public enum CharState { Idle, Custom, Move, Decelerate }
    public enum ConversationAction { ReturnToConveration, Stop, RunOtherConversation }
    public enum ConversationDisplayType { TextOnly, IconOnly }
    public enum CraftingElementType { Ingredients, Output }
    public enum CursorDisplay { Always, OnlyWhenPaused, Never }
    public enum DirectMovementType { RelativeToCamera, TankControls }
    public enum DragAffects { Movement, Rotation }
    public enum ElementOrientation { Horizontal, Vertical, Grid }
    public enum FadeType { fadeIn, fadeOut }
    /// <summary>
    /// Normal is 0, so it is the value of any GameState field that was never set.
    /// </summary>
    public enum GameState { Normal, Cutscene, DialogOptions, Paused }
    public enum GetVarMethod { EnteredValue, GlobalVariable, LocalVariable }
    public enum HotspotDetection { MouseOver, PlayerVicinity }
    public enum HotspotIcon { Texture, UseIcon }
    public enum HotspotIconDisplay { Never, Always, OnlyWhenHighlighting }
    public enum HotspotsInVicinity { NearestOnly, CycleMultiple }
    public enum InputMethod { MouseAndKeyboard, KeyboardOrController, TouchScreen }
    public enum InteractionIcon { Use, Examine, Talk }
    /// <summary>
    /// Shares Use at 0 and Examine at 1 with InteractionIcon, but 2 is Inventory here and Talk
    /// there.
    /// </summary>
    public enum InteractionType { Use, Examine, Inventory }
    public enum InventoryActiveEffect { None, Simple, Pulse }
    public enum InventoryHandling { ChangeCursor, ChangeHotspotLabel, ChangeCursorAndHotspotLabel }
    public enum InventoryInteractions { Multiple, Single }
    public enum LockType { Enabled, Disabled, NoChange }
    public enum LookUseCursorAction { DisplayBothSideBySide, DisplayUseIcon }
    public enum MecanimCharParameter { MoveSpeedFloat, TalkBool, TurnFloat }
    /// <summary>
    /// Float 0, Int 1, Bool 2, Trigger 3; VariableType puts Float last at 3, so the two orders do
    /// not line up.
    /// </summary>
    public enum MecanimParameterType { Float, Int, Bool, Trigger }
    public enum MenuOrientation { Horizontal, Vertical }
    public enum MenuTransition { Fade, Pan, FadeAndPan, Zoom, None }
    public enum MoveMethod { Linear, Smooth, Curved, EaseIn, EaseOut }
    public enum MovementMethod { PointAndClick, Direct, FirstPerson, Drag, None }
    public enum MovingTurning { WorldSpace, ScreenSpace, TopDown, Unity2D }
    public enum NewPlayerPosition { RestorePrevious, ReplaceCurrentPlayer, ReplaceNPC, AppearAtMarker, AppearInOtherScene }
    public enum OldPlayer { RemoveFromScene, ReplaceWithNPC }
    public enum OnCreateRecipe { JustMoveToInventory, SelectItem, RunActionList }
    /// <summary>
    /// Same order as CharDirection, so Up through Right carry the same integers 0 to 3 in both.
    /// </summary>
    public enum PanDirection { Up, Down, Left, Right }
    public enum PanMovement { Linear, Smooth, Overshoot }
    public enum PathSpeed { Walk, Run }
    public enum PlayerAction { DoNothing, TurnToFace, WalkTo, WalkToMarker }
    public enum PlayerMoveLock { Free, AlwaysWalk, AlwaysRun, NoChange }
    public enum PlayerSwitching { Allow, DoNotAllow }
    public enum RenderLock { NoChange, Set, Release }
    public enum ResultAction { Continue, Stop, Skip, RunCutscene }
    /// <summary>
    /// Binary is 0 and therefore the default.
    /// </summary>
    public enum SaveMethod { Binary, XML }
    public enum SaveTimeDisplay { DateOnly, TimeAndDate, None }
    public enum SceneSetting { DefaultNavMesh, DefaultPlayerStart, SortingMap, OnStartCutscene, OnLoadCutscene }
    public enum SetVarMethod { SetValue, IncreaseByValue, SetAsRandom, Formula }
    public enum SetVarMethodIntBool { EnteredHere, SetAsMecanimParameter }
    public enum SetVarMethodString { EnteredHere, SetAsMenuInputLabel }
    public enum SimulateInputType { Button, Axis }
    public enum SortingMapType { SortingLayer, OrderInLayer }
    public enum SoundType { SFX, Music, Other }
    public enum SpeechMenuType { All, CharactersOnly, NarrationOnly }
    public enum TalkingAnimation { Standard, CustomFace }
    public enum TransformType { Translate, Rotate, Scale }
    public enum VarLink { None, PlaymakerGlobalVariable, OptionsData }
    public enum VariableLocation { Global, Local }
    public enum VariableType { Boolean, Integer, String, Float }
}
