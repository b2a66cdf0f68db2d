/*
 * Builds a tabbed panel bound to the main window's 主数据表格. It has a search tab that filters the
 * grid with a LIKE condition, an edit tab whose property grid saves changes through
 * 数据库.默认.UpdateAll, and an execute tab with an SQL editor and a delete-all button. The constructor
 * stores itself in the static Def, so Def holds the most recently built instance. A self-sizing
 * toolbar panel used on the edit tab is defined alongside.
 */
using System;
using System.Windows.Forms;
using 收钱快报.窗口.控件;

namespace 收钱快报 {
	class TabControl扩展:Chrome69Tabcontrol {
		static public TabControl扩展 def;
		public System.Windows.Forms.TabPage tabPage统计;
		public System.Windows.Forms.TabPage tabPage操作;
		public System.Windows.Forms.TabPage tabPage属性;
		System.Windows.Forms.TabPage tabPage5;
		public Sql文本编辑器 sql文本编辑器;
		按钮 button搜索;
		public 按钮 button删除;
		public System.Windows.Forms.Label 标签说明;
		public System.Windows.Forms.ComboBox 搜索选择列列表;
		public System.Windows.Forms.TextBox textBox搜索内容框;
		public System.Windows.Forms.TextBox 详细文本框;
		/// <summary>
		/// Field initializers run before the constructor body, so 主窗口类.Def and its grid must
		/// already exist when this control is created.
		/// </summary>
		数据表格主 主数据表格 = 主窗口类.Def.主数据表格;
		static public TabControl扩展 Def { get => def; set => def = value; }
		public TabControl扩展() {
			Def = this;
			this.Multiline = true;
			this.Name = "tabControl扩展";
			this.SelectedIndex = 0;
			// Fires on every tab switch, not only when the edit tab is chosen.
			this.Selected += (sender, e) => 主数据表格.选择改变了();
			// Created first because the save handlers and the edit tab below use it, although the
			// field is declared further down.
			propertyGrid属性列表 = new PropertyGridCn { Dock = System.Windows.Forms.DockStyle.Fill };
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.tabPage统计 = new System.Windows.Forms.TabPage();
			this.tabPage操作 = new System.Windows.Forms.TabPage();
			this.tabPage属性 = new System.Windows.Forms.TabPage();
			this.button删除 = new 按钮();
			this.标签说明 = new System.Windows.Forms.Label();
			搜索选择列列表 = new System.Windows.Forms.ComboBox();
			var b = new System.Windows.Forms.RadioButton { Text = "多行", AutoSize = true, Checked = true };
			var qx = new System.Windows.Forms.RadioButton { Text = "全选", AutoSize = true };
			qx.CheckedChanged += (s, e) => {
				if (qx.Checked) this.主数据表格.SelectAll();
				else this.主数据表格.MultiSelect = false;
				this.主数据表格.MultiSelect = true;
				// Skipped when 选择的行i is out of range, for example when the grid has no rows.
				if (this.主数据表格.选择的行i >= 0 && this.主数据表格.选择的行i < this.主数据表格.Rows.Count)
					this.主数据表格.Rows[this.主数据表格.选择的行i].Selected = true;
				this.主数据表格.选择改变了();
			};
			// Disabled until a property value changes, and disabled again whenever the property
			// grid receives new objects.
			var 保存 = new 按钮 { Text = "保存", Enabled = false };
			主窗口类.Def.toolTip.SetToolTip(b, "按住Ctrl可进行多行点选");
			保存.Click += (s, e) => {
				// Saves every object shown in the property grid, so with several rows selected one
				// edit is written to all of them.
				数据库.默认.UpdateAll(propertyGrid属性列表.SelectedObjects);
			};
			propertyGrid属性列表.PropertyValueChanged += (s, e) => {
				保存.Enabled = true;
				// For example, three selected objects give the label 保存3项.
				保存.Text = "保存" + propertyGrid属性列表.SelectedObjects.Length.ToString() + "项";
			};
			propertyGrid属性列表.SelectedObjectsChanged += (s, e) => {
				保存.Enabled = false;
				保存.Text = "保存";
			};
			var toolBar = new 自动布局工具条 { Dock = System.Windows.Forms.DockStyle.Top };
			主窗口类.Def.toolTip.SetToolTip(保存, "确认保存");
			主窗口类.Def.toolTip.SetToolTip(qx, "全选实现批量修改");
			主窗口类.Def.toolTip.SetToolTip(toolBar, "可选择多行实现批量修改");
			toolBar.Controls.Add(b);
			toolBar.Controls.Add(qx);
			toolBar.Controls.Add(保存);
			this.tabPage属性.Controls.Add(this.propertyGrid属性列表);
			this.tabPage属性.Controls.Add(toolBar);
			this.tabPage属性.Name = "tabPage属性";
			this.tabPage属性.UseVisualStyleBackColor = true;
			this.propertyGrid属性列表.Name = "propertyGrid属性列表";
			sql文本编辑器 = new Sql文本编辑器 { Dock = System.Windows.Forms.DockStyle.Fill };
			this.tabPage5.Controls.Add(this.sql文本编辑器);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.UseVisualStyleBackColor = true;
			this.button删除.Text = "全部删除";
			this.button删除.Click += (s, e) => 主数据表格.删除全部();
			this.sql文本编辑器.控制条.Controls.Add(this.button删除);
			// Must run after 标签说明 and 搜索选择列列表 are created above, because it lays them out.
			this.NewtabPage操作();
			this.tabPage统计.Text = "统计";
			this.tabPage操作.Text = "搜索";
			this.tabPage属性.Text = "修改";
			this.tabPage5.Text = "执行";
			this.Controls.Add(this.tabPage统计);
			this.Controls.Add(this.tabPage操作);
			this.Controls.Add(this.tabPage属性);
			this.Controls.Add(this.tabPage5);
			this.tabPage操作.Enter += new System.EventHandler(this.TabPage操作_Enter);
			// The casts truncate, so a font height of 20 gives tab headers of 46 by 22 pixels.
			this.ItemSize = new System.Drawing.Size((int)(主数据表格.Font.Height * 2.3), (int)(主数据表格.Font.Height * 1.1));
		}
		/// <summary>
		/// Puts the grid's current cell on row 选择的行i, in the column named by the chosen property's
		/// label. It does nothing when the property grid has no active child, or when that column
		/// is missing or hidden.
		/// </summary>
		private void propertyGrid属性列表_SelectedGridItemChanged(object sender, System.Windows.Forms.SelectedGridItemChangedEventArgs e) {
			if (this.propertyGrid属性列表.ActiveControl == null) return;
			var name = e.NewSelection.Label;
			var c = 主数据表格.Columns[name];
			if (c != null)
				if (c.Visible)
					主数据表格.CurrentCell = 主数据表格[主数据表格.Columns[name].Index, 主数据表格.选择的行i];
		}
		public PropertyGridCn propertyGrid属性列表;
		/// <summary>
		/// Docked controls added later are laid out first. The combo box ends up outermost at the
		/// top, then the search strip, then the title panel, and the text box fills the rest.
		/// </summary>
		void NewtabPage操作() {
			var 分隔标题栏 = new 自动布局面板 { Dock = System.Windows.Forms.DockStyle.Top };
			this.标签说明.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.标签说明.Name = "标签说明";
			this.标签说明.AutoSize = true;
			this.搜索选择列列表.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.搜索选择列列表.FormattingEnabled = true;
			this.搜索选择列列表.Name = "选择列列表";
			this.搜索选择列列表.Dock = System.Windows.Forms.DockStyle.Top;
			分隔标题栏.Controls.Add(this.标签说明);

			详细文本框 = new System.Windows.Forms.TextBox {
				Multiline = true,
				Dock = System.Windows.Forms.DockStyle.Fill,
				ScrollBars = System.Windows.Forms.ScrollBars.Vertical
			};
			this.tabPage操作.Controls.Add(this.详细文本框);
			this.tabPage操作.Controls.Add(分隔标题栏);
			this.tabPage操作.Controls.Add(New框搜索框加按钮());
			this.tabPage操作.Controls.Add(this.搜索选择列列表);
		}



		/// <summary>
		/// The button is added last, so it docks right first and the text box fills the space to
		/// its left. Pressing Enter in the box runs the same handler as the button.
		/// </summary>
		private System.Windows.Forms.Panel New框搜索框加按钮() {
			this.button搜索 = new 按钮();
			var 项 = this.button搜索;
			项.Dock = System.Windows.Forms.DockStyle.Right;
			项.Text = "搜索";
			项.Click += new System.EventHandler(this.button_Click);

			textBox搜索内容框 = new System.Windows.Forms.TextBox();
			this.textBox搜索内容框.AcceptsReturn = true;
			this.textBox搜索内容框.KeyDown += (a, b) => {
				if (b.KeyCode == System.Windows.Forms.Keys.Return)
					button_Click(a, b);
			};
			this.textBox搜索内容框.Name = "textBox搜索内容框";
			this.textBox搜索内容框.Dock = System.Windows.Forms.DockStyle.Fill;
			var 下分隔 = new System.Windows.Forms.Panel {
				Dock = System.Windows.Forms.DockStyle.Top,
				Height = 50
			};
			下分隔.Controls.Add(this.textBox搜索内容框);
			下分隔.Controls.Add(this.button搜索);
			return 下分隔;
		}

		/// <summary>
		/// The column list is filled only the first time the tab is entered while the list is still
		/// empty.
		/// </summary>
		private void TabPage操作_Enter(object sender, System.EventArgs e) {
			if (this.搜索选择列列表.Items.Count == 0)
				主数据表格.刷新选择列列表(搜索选择列列表);
		}
		/// <summary>
		/// Builds a new sql查询类 from the grid's current query, adds the condition joined with "and",
		/// and reloads the grid with it. For example, column 金额 and text 5 give 金额 like'%5%'.
		/// </summary>
		private void button_Click(object sender, System.EventArgs e) {
			if (搜索选择列列表.SelectedItem == null) return;
			主数据表格.sql查询 = new sql查询类(主数据表格.sql查询);
			// Quotes in the search text are doubled. The column name from the list goes into the
			// SQL unescaped, and nothing is searched until a column is selected.
			主数据表格.sql查询.添加条件(string.Format("{0} like'%{1}%'", 搜索选择列列表.SelectedItem, (textBox搜索内容框.Text ?? "").Replace("'", "''")), "and");
			主数据表格.初始化表(主数据表格.sql查询);
		}
	}


	/// <summary>
	/// Recomputes its height through SetMax高度 when it becomes visible, when the mouse enters it, or
	/// when the mouse leaves any child. GrowOnly stops auto-sizing from shrinking it, and a click
	/// on it hides 列表调节.
	/// </summary>
	public class 自动布局工具条 : 自动布局面板 {
		public 自动布局工具条() {
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
		}
		protected override void OnVisibleChanged(EventArgs e) {
			if (Visible) {
				刷新高度();
			}
			base.OnVisibleChanged(e);
		}
		public void 刷新高度() {			
			SetMax高度();
		}
		public void 初始化() {
			主窗口类.Def.主数据表格.MouseLeave += (sender, e) => {
			};
			主窗口类.Def.主数据表格.MouseEnter += (sender, e) => {
			};
		}
		protected override void OnControlAdded(ControlEventArgs e) {
			e.Control.MouseLeave += (a, b) => 刷新高度();
			base.OnControlAdded(e);
		}
		protected override void OnMouseEnter(EventArgs e) {
			刷新高度();
			base.OnMouseEnter(e);
		}
		protected override void OnMouseClick(MouseEventArgs e) {
			主窗口类.Def.列表调节.Visible = false;
			base.OnMouseClick(e);
		}
	}
}
