/// <summary>
/// Tells a free user that no song slots are left.
/// </summary>
public class NoMoreSlotsState : PopupState<NoMoreSlotsStateView> {
}

public class NoMoreSlotsStateView : NoConnectionStateView {
}
