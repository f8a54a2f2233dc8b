namespace Net2MgrBase.Controller {
    public delegate void IntValueChangeHandler(object sender, int value);
}
