namespace 收钱快报
{
    internal class 对象属性 : 窗口.属性
    {
        public 对象属性(object o)
            : base(o)
        {
            对象属性1.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.PropertyGrid1_PropertyValueChanged);
        }
        public void SetInternalFieldEditable() => 对象属性1.propertyGrid1.SetInternalFieldEditable();
        private void PropertyGrid1_PropertyValueChanged(object s, System.Windows.Forms.PropertyValueChangedEventArgs e)
        {
            // Only font-property objects get the changed item's label passed on; edits to any
            // other selected object are ignored here.
            if (对象属性1.propertyGrid1.SelectedObject is 字体属性) 字体属性.字体属性修改处理(对象属性1.propertyGrid1.SelectedObject as 字体属性, e.ChangedItem.Label);
        }
    }
}
