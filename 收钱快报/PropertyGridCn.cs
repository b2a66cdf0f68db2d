/*
 * Extends PropertyGrid so that the label column fits the widest visible property name of the
 * selected object. When the client size or the selected objects change, splitter is handed to
 * 收钱快报窗口类.添加唯一空闲执行. splitter measures each public property name not marked Browsable(false),
 * scales that width, and moves the grid's splitter to it by reflecting on PropertyGrid's
 * non-public gridView field. Two further reflection helpers set an Editable flag on the grid's
 * service provider and overwrite the browsable field of a property's BrowsableAttribute.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using 收钱快报;

public class PropertyGridCn : PropertyGrid
{
    public PropertyGridCn()
    {
    }

//强制使各元素可编辑
    public void SetInternalFieldEditable()
    {
        Type type = typeof(PropertyGrid);
        FieldInfo field = type.GetField("propertyGridServiceProvider",
                     BindingFlags.NonPublic | BindingFlags.Instance);
        // If the non-public field is not found, the method does nothing.
        if (field != null)
        {
            object obj = field.GetValue(this);
            Type txttype = obj.GetType();
            PropertyInfo txtprop = txttype.GetProperty("Editable",
                         BindingFlags.Public |BindingFlags.Instance);
            if (txtprop != null)
            {
                txtprop.SetValue(obj, true, null);
            }
        }
    }

    private void MoveSplitterTo(int x)
    {
     FieldInfo f_gridView = typeof(PropertyGrid).GetField("gridView",
                    BindingFlags.NonPublic | BindingFlags.Instance);
     // x is the label-column width in pixels, as splitter computes it.
     f_gridView.FieldType.GetMethod("MoveSplitterTo",
                    BindingFlags.NonPublic | BindingFlags.Instance)
         .Invoke(f_gridView.GetValue(this), new object[] { x });
    }

    //*********************设置属性的可见性*******************
    public static void SetPropertyVisibility(Object obj, String propertyName, Boolean visible) 
    {
        // This gets the browsable attribute.
        Type browsableAttribute = typeof(BrowsableAttribute);
        PropertyDescriptorCollection propertyDescriptors
            = TypeDescriptor.GetProperties(obj);
        // propertyName must name an existing property, because the indexer returns null for an
        // unknown name.
        AttributeCollection propertyAttributes
            = propertyDescriptors[propertyName].Attributes;
        FieldInfo browsableField = browsableAttribute.GetField("browsable",
                            BindingFlags.Instance|BindingFlags.NonPublic);
        // The private field of the attribute instance held by the descriptor is overwritten, so
        // anything that later reads that same instance sees the new value.
        browsableField.SetValue(propertyAttributes[browsableAttribute], visible);
    }

    protected override void OnClientSizeChanged(EventArgs e)
    {
        收钱快报窗口类.添加唯一空闲执行(splitter);
        base.OnClientSizeChanged(e);
    }

    protected override void OnSelectedObjectsChanged(EventArgs e)
    {
        收钱快报窗口类.添加唯一空闲执行(splitter);
        base.OnSelectedObjectsChanged(e);
    }

    private void splitter()
    {

        if (this.SelectedObject != null)
        {
            // Starts at 100, so the label column is never moved narrower than 100 pixels.
            float 最大宽度 = 100;

            PropertyInfo[] propertyInfos = this.SelectedObject.GetType().GetProperties();
            foreach (PropertyInfo propertyInfo in propertyInfos)
            {
                object[] objects = propertyInfo.GetCustomAttributes(typeof(BrowsableAttribute), true);
                // Only the first BrowsableAttribute found is checked. Properties without one count
                // as visible.
                if (objects.Length != 0)
                    if ((objects[0] as BrowsableAttribute).Browsable != true)
                        continue;

                Size preferred = TextRenderer.MeasureText(propertyInfo.Name, Font);
                // Adds 18% as room around the text. For example, a name measuring 100 px becomes
                // 118 px, which then beats the 100 px floor.
                preferred.Width = (int)(preferred.Width * 1.18f);
                if (preferred.Width > 最大宽度)
                    最大宽度 = preferred.Width;

            }
            this.MoveSplitterTo((int)最大宽度);

        }
    }
}
