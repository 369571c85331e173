public class CreditsState : PopupState<CreditsStateView> {
}

public class CreditsStateView : NoConnectionStateView {
}
