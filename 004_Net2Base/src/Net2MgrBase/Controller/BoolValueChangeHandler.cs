namespace Net2MgrBase.Controller {
    public delegate void BoolValueChangeHandler(object sender, bool value);
}
