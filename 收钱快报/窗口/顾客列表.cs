/*
 * Shows the shop's customers in a list and lets the user edit a remark nickname, search, copy an
 * id, open a detail editor and step to the next customer. Selecting a row refreshes the side panel
 * and, while the checkbox is checked, switches the shared main data grid to that customer's
 * payment records. The first switch saves the grid's query and the selected time-range button into
 * 之前sql查询 and the static 时间段, hides the main view list and selects "全部". 返回 restores them once,
 * then clears 之前sql查询 so later calls do nothing.
 */
namespace 收钱快报.窗口
{
	/// <summary>
	/// 顾客列表
	/// </summary>
	public class 顾客列表 : 收钱快报窗口类
	{
		private 收钱快报.顾客管理 顾客s;
		/// <summary>
		/// Flipped on every column click, so repeated clicks alternate the direction flag handed to
		/// the comparer.
		/// </summary>
		bool sort;
		收钱快报.sql查询类 之前sql查询;
		/// <summary>
		/// Static, so the saved time-range button is shared by every instance of this form.
		/// </summary>
		static 收钱快报.按钮 时间段;
		public 收钱快报.顾客 当前顾客;
		private System.Windows.Forms.ListView listView1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private 收钱快报.按钮 button1;
		private System.Windows.Forms.TextBox label顾客昵称;
		public System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
		private System.Windows.Forms.TextBox textBox1;
		private 收钱快报.按钮 button5;
		private System.Windows.Forms.Label label1;
		public System.Windows.Forms.TextBox textBox查找;
		private 收钱快报.按钮 复制微信号按钮;
		private 收钱快报.选择框 查看付款记录选择框;
		private 收钱快报.控件.自动排列容器 自动排列容器1;
		private 收钱快报.按钮 按钮1;
		private 收钱快报.按钮 下一位按钮;
		private 收钱快报.按钮 按钮2;
		private System.Windows.Forms.PictureBox pictureBox1;
		private 收钱快报.按钮 返回按钮;
		private 收钱快报.控件.自动排列容器 自动排列容器2;
		private 收钱快报.控件.自动排列容器 自动排列容器3;
		private 自动布局面板 自动排列容器4;

		/// <summary>
		/// Index of the last search hit or located row; -1 means none, so the next search starts
		/// from row 0.
		/// </summary>
		int 查找i = -1;

		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// 顾客列表
		/// </summary>
		public 顾客列表()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();


			// Only the collection is taken here; rows are built later by 加载顾客s when the form
			// loads.
			顾客s = 收钱快报.收款播报.店铺.店铺顾客;


		}

		/// <summary>
		/// Slot 0 of the image list is the member icon, sized to the font height. Rows are added in
		/// collection order, so before any sort a row index equals the customer's index in 顾客s.顾客s,
		/// which the preselection below relies on.
		/// </summary>
		void 加载顾客s()
		{
			listView1.SmallImageList = new System.Windows.Forms.ImageList();
			listView1.SmallImageList.ImageSize = new System.Drawing.Size(listView1.Font.Height, listView1.Font.Height);
			listView1.SmallImageList.Images.Add(收钱快报.资源.会员);

			var items = new System.Windows.Forms.ListViewItem[顾客s.顾客s.Count];
			for (int i = 0; i < 顾客s.顾客s.Count; i++)
			{
				var item = 顾客s.顾客s[i];
				var li = NewItem(item);
				items[i] = li;
			}
			listView1.Items.AddRange(items);
			// 当前顾客 can already be set here, by wxid查找 called while the list was still empty.
			if (this.当前顾客 != null)
			{
				查找i = 顾客s.顾客s.IndexOf(this.当前顾客);
				listView1.Items[查找i].Selected = true;
				listView1.EnsureVisible(查找i);
				listView1.Select();
			}
		}

		/// <summary>
		/// An avatar is appended to the list and gets the new last index: with only the icon
		/// present, adding one gives Count 2 and index 1. Without an avatar, a friend gets 0 (the
		/// icon) and anyone else gets -1, which shows no image.
		/// </summary>
		int GetImageIndex(System.Windows.Forms.ImageList listI, 收钱快报.顾客 item)
		{
			int reImageIndex = -1;

			if (item.头像 != null)
			{
				listI.Images.Add(item.头像);
				reImageIndex = listI.Images.Count - 1;
			}
			else
			{
				if (item.是微信朋友)
					reImageIndex = 0;
			}
			return reImageIndex;
		}


		/// <summary>
		/// Column order is number, name, total amount, payment count; Tag carries the customer
		/// object that every handler reads back.
		/// </summary>
		System.Windows.Forms.ListViewItem NewItem(收钱快报.顾客 item)
		{
			int reImageIndex = GetImageIndex(listView1.SmallImageList, item);


			var li = new System.Windows.Forms.ListViewItem(item.会员编号, reImageIndex);
			li.SubItems.Add(item.名称);
			li.SubItems.Add(item.付款金额总计.ToString());
			li.SubItems.Add(item.付款次数总计.ToString());
			li.Tag = item;
			return li;
		}

		private void 顾客列表_Load(object sender, System.EventArgs e)
		{
			// Records are queried before the rows load, so a preset 当前顾客 shows its records
			// straight away.
			查看当前顾客收款记录();


			this.开始执行(加载顾客s);
		}


		private void listView1_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			刷新();

			查看付款记录();
		}

		private void 刷新()
		{
			if (listView1.SelectedIndices != null && listView1.SelectedIndices.Count > 0)
			{
				var ns = listView1.SelectedIndices;

				var item = (收钱快报.顾客)listView1.SelectedItems[0].Tag;
				
					// The copy button is disabled when the id begins with the name. For "wxid_"
					// ids, non-friends get the text "逃单处理", which the click handler checks.
					if(item.id != null)
					{
					if (item.名称 != null && item.id.StartsWith(item.名称))
						复制微信号按钮.Enabled = false;
					else
					{
						复制微信号按钮.Enabled = true;

						if (item.id.StartsWith("wxid_"))
						{
							if (item.是微信朋友)
								复制微信号按钮.Text = "复制微信号";
							else
								复制微信号按钮.Text = "逃单处理";
						}
						else
							复制微信号按钮.Text = "复制微信号";
					}

				}


				label顾客昵称.Text = item.备注昵称;
				textBox1.Text = item.id;

				pictureBox1.Image = item.头像;
				flowLayoutPanel1.Enabled = true;
			}
			else
			{
				// With no selection the side panel is cleared and disabled.
				textBox1.Text = "";
				label顾客昵称.Text = "";
				flowLayoutPanel1.Enabled = false;
				pictureBox1.Image = null;
			}
		}

		void listView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
		{
			sort = !sort;
			((System.Windows.Forms.ListView)sender).ListViewItemSorter = new 收钱快报.主窗口类.ListViewItemComparer(e.Column, sort);
			((System.Windows.Forms.ListView)sender).Sort();
		}

		/// <summary>
		/// Writes the edited remark to the customer, saves it, then overwrites column 1 of the row
		/// with the same text.
		/// </summary>
		void Button1_Click(object sender, System.EventArgs e)
		{
			var ns = listView1.SelectedIndices;
			if (ns.Count <= 0)
				return;

			var item = listView1.Items[ns[0]];
			var s = (收钱快报.顾客)item.Tag;
			s.备注昵称 = label顾客昵称.Text;
			s.保存();
			item.SubItems[1].Text = label顾客昵称.Text;

		}
		/// <summary>
		/// If the list is not filled yet, the match is stored as 当前顾客 for 加载顾客s to select.
		/// Otherwise the first row whose id equals s exactly is selected; no match changes nothing.
		/// </summary>
		public void wxid查找(string s)
		{

			if (listView1.Items.Count <= 0)
			{
				当前顾客 = 顾客s.wxid查询(s);
				return;
			}

			for (int i = 0; i < listView1.Items.Count; i++)
			{
				if (string.Equals(((收钱快报.顾客)listView1.Items[i].Tag).id, s))
				{
					listView1.Items[i].Selected = true;
					listView1.EnsureVisible(i);
					listView1.Select();
					查找i = i;
					return;
				}

			}
		}
		/// <summary>
		/// Two passes start after 查找i: exact match on column 1 first, then substring. With 查找i = 2
		/// both passes check rows 3 onward. An empty search text matches any row in the second
		/// pass. A miss resets 查找i to -1, so the next click wraps to the top.
		/// </summary>
		public void 查找()
		{
			var t = textBox查找.Text;
			var n = 查找i;
			for (; ; )
			{
				if (++n >= listView1.Items.Count) break;
				if (listView1.Items[n].SubItems[1].Text.Equals(t))
				{
					listView1.Items[n].Selected = true;
					listView1.EnsureVisible(n);
					listView1.Select();
					查找i = n;
					return;
				}
			}
			n = 查找i;
			for (; ; )
			{
				if (++n >= listView1.Items.Count) break;
				if (listView1.Items[n].SubItems[1].Text.Contains(t))
				{
					listView1.Items[n].Selected = true;
					listView1.EnsureVisible(n);
					listView1.Select();
					查找i = n;
					return;
				}
			}


			查找i = -1;

		}

		void Button5_Click(object sender, System.EventArgs e)
		{
			查找();
		}

		private void 顾客列表_Shown(object sender, System.EventArgs e)
		{
			// Reapplies a row found before the form became visible.
			if (查找i >= 0)
			{
				listView1.Items[查找i].Selected = true;
				listView1.EnsureVisible(查找i);
				listView1.Select();
			}
		}

		private void button3_Click(object sender, System.EventArgs e)
		{
		}


		private void 复制微信号按钮_Click(object sender, System.EventArgs e)
		{
			// Even in this case the id is still copied afterwards. A selection is needed; the
			// panel holding this button is enabled only while a row is selected.
			if( 复制微信号按钮.Text == "逃单处理")
            {
				收钱快报.功能函数.打开网址("https://mp.weixin.qq.com/s/7LC9Eb4AotIs4VNLL02Bwg");
				收钱快报.功能函数.打开网址("https://mp.weixin.qq.com/s/W7y-6NgQs8wYKZMaansUcA");
			}
			
			var item = (收钱快报.顾客)this.listView1.SelectedItems[0].Tag;
			if(item.id != null)
				System.Windows.Forms.Clipboard.SetText(item.id);
		}


        protected override void OnClosed(System.EventArgs e)
        {
            // Called on every kind of close, so the grid is restored however the form ends.
            返回();

            base.OnClosed(e);
        }

        void 返回()
        {
            if (this.之前sql查询 == null)
                return;
            收钱快报.主窗口类.Def.视图列表.Visible = true;




            收钱快报.数据表格主.def.sql查询 = 之前sql查询;
            收钱快报.时间段视图列表.Def.选中按钮(时间段);
            // The grid reload is queued through 添加唯一空闲执行 rather than run inline.
            添加唯一空闲执行(收钱快报.数据表格主.def.重载数据);


            之前sql查询 = null;
        }
        void 查看付款记录()
        {
            var ns = listView1.SelectedIndices;
            if (ns.Count == 0)
                return;
            this.当前顾客 = (收钱快报.顾客)listView1.Items[ns[0]].Tag;

            查看当前顾客收款记录();
        }
        void 查看当前顾客收款记录()
        {
            if (this.当前顾客 == null)
                return;
            if (!查看付款记录选择框.Checked)
            {
                返回();
                return;
            }
            // The saving happens only on the first switch, so later selections keep the query that
            // was there before this form took over.
            if (之前sql查询 == null)
            {
                之前sql查询 = 收钱快报.数据表格主.def.sql查询;

                var ys = 收钱快报.时间段视图列表.Def;

                时间段 = ys.选中;

                ys.选择("全部");


                收钱快报.主窗口类.Def.视图列表.Visible = false;
            }

            收钱快报.数据表格主.def.查询顾客付款记录(当前顾客);
        }

        private void 查看付款记录选择框_CheckedChanged(object sender, System.EventArgs e)
        {
            查看付款记录();
        }

        private void 按钮1_Click(object sender, System.EventArgs e)
        {
            收钱快报.主窗口类.Def.显示记录页();
            收钱快报.数据表格主.def.Focus();
        }

        private void 下一位按钮_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Wraps from the last row to row 0. With no selection the index access throws, and
                // the empty catch turns the click into a no-op.
                var i = listView1.SelectedIndices[0] + 1;
                if (i >= listView1.Items.Count)
                    i = 0;
                listView1.SelectedIndices.Add(i);
                listView1.EnsureVisible(i);
            }
            catch (System.Exception)
            {

            }
        }

        private void 按钮2_Click(object sender, System.EventArgs e)
        {
            var item = listView1.SelectedItems[0];
            var d = (收钱快报.顾客)item.Tag;
            // OK rebuilds the row from the edited object. Abort reloads the customer from the
            // database by id, swaps it into the shared collection and replaces the row.
            var r = new 收钱快报.对象属性(d).ShowDialog(收钱快报.主窗口类.Def);
			if(r == System.Windows.Forms.DialogResult.OK)
            {
                var litem = NewItem(d);

                listView1.Items[item.Index] = litem;
                litem.Selected = true;

			}
			else if(r == System.Windows.Forms.DialogResult.Abort)
            {
				收钱快报.顾客 c = 数据库.默认.查找<收钱快报.顾客>("id", d.id);
				if (c != null)
                {

					收钱快报.收款播报.店铺.店铺顾客.顾客s.Remove(d);
					收钱快报.收款播报.店铺.店铺顾客.顾客s.Add(c);
					var litem = NewItem(c);
					listView1.Items[item.Index] = litem;
					litem.Selected = true;
				}


			}
        }

        private void 返回按钮_Click(object sender, System.EventArgs e)
        {
            返回();

            this.Close();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.button1 = new 收钱快报.按钮();
            this.label顾客昵称 = new System.Windows.Forms.TextBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.复制微信号按钮 = new 收钱快报.按钮();
            this.按钮2 = new 收钱快报.按钮();
            this.查看付款记录选择框 = new 收钱快报.选择框();
            this.button5 = new 收钱快报.按钮();
            this.textBox查找 = new System.Windows.Forms.TextBox();
            this.返回按钮 = new 收钱快报.按钮();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.自动排列容器1 = new 收钱快报.控件.自动排列容器();
            this.按钮1 = new 收钱快报.按钮();
            this.下一位按钮 = new 收钱快报.按钮();
            this.label1 = new System.Windows.Forms.Label();
            this.自动排列容器2 = new 收钱快报.控件.自动排列容器();
            this.自动排列容器3 = new 收钱快报.控件.自动排列容器();
            this.自动排列容器4 = new 自动布局面板();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.自动排列容器1.SuspendLayout();
            this.自动排列容器2.SuspendLayout();
            this.自动排列容器3.SuspendLayout();
            this.自动排列容器4.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader4,
            this.columnHeader5});
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.ShowItemToolTips = true;
            this.listView1.Size = new System.Drawing.Size(432, 493);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "编号";
            this.columnHeader1.Width = 55;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "昵称";
            this.columnHeader2.Width = 138;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "付款总计";
            this.columnHeader4.Width = 101;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "付款次数";
            this.columnHeader5.Width = 110;
            // 
            // button1
            // 
            this.button1.AutoSize = true;
            this.button1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.button1.Location = new System.Drawing.Point(283, 3);
            this.button1.MinimumSize = new System.Drawing.Size(30, 19);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(104, 31);
            this.button1.TabIndex = 4;
            this.button1.Text = "保存修改";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.字体大小缩放度 = 0F;
            this.button1.字体样式 = System.Drawing.FontStyle.Regular;
            this.button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // label顾客昵称
            // 
            this.label顾客昵称.Location = new System.Drawing.Point(104, 3);
            this.label顾客昵称.Name = "label顾客昵称";
            this.label顾客昵称.Size = new System.Drawing.Size(173, 31);
            this.label顾客昵称.TabIndex = 3;
            this.label顾客昵称.Text = "未选择顾客";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel1.Controls.Add(this.textBox1);
            this.flowLayoutPanel1.Controls.Add(this.复制微信号按钮);
            this.flowLayoutPanel1.Controls.Add(this.按钮2);
            this.flowLayoutPanel1.Enabled = false;
            this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(3, 121);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(275, 111);
            this.flowLayoutPanel1.TabIndex = 4;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point(3, 3);
            this.textBox1.Name = "textBox1";
            this.textBox1.ReadOnly = true;
            this.textBox1.Size = new System.Drawing.Size(269, 31);
            this.textBox1.TabIndex = 5;
            // 
            // 复制微信号按钮
            // 
            this.复制微信号按钮.AutoSize = true;
            this.复制微信号按钮.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.复制微信号按钮.Enabled = false;
            this.复制微信号按钮.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.复制微信号按钮.Location = new System.Drawing.Point(3, 40);
            this.复制微信号按钮.MinimumSize = new System.Drawing.Size(30, 19);
            this.复制微信号按钮.Name = "复制微信号按钮";
            this.复制微信号按钮.Size = new System.Drawing.Size(125, 31);
            this.复制微信号按钮.TabIndex = 20;
            this.复制微信号按钮.Text = "复制微信号";
            this.复制微信号按钮.UseVisualStyleBackColor = true;
            this.复制微信号按钮.字体大小缩放度 = 0F;
            this.复制微信号按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.复制微信号按钮.Click += new System.EventHandler(this.复制微信号按钮_Click);
            // 
            // 按钮2
            // 
            this.按钮2.AutoSize = true;
            this.按钮2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.按钮2.Location = new System.Drawing.Point(3, 77);
            this.按钮2.MinimumSize = new System.Drawing.Size(30, 19);
            this.按钮2.Name = "按钮2";
            this.按钮2.Size = new System.Drawing.Size(104, 31);
            this.按钮2.TabIndex = 21;
            this.按钮2.Text = "详细编辑";
            this.按钮2.字体大小缩放度 = 0F;
            this.按钮2.字体样式 = System.Drawing.FontStyle.Regular;
            this.按钮2.Click += new System.EventHandler(this.按钮2_Click);
            // 
            // 查看付款记录选择框
            // 
            this.查看付款记录选择框.AutoSize = true;
            this.查看付款记录选择框.Checked = true;
            this.查看付款记录选择框.CheckState = System.Windows.Forms.CheckState.Checked;
            this.查看付款记录选择框.Dock = System.Windows.Forms.DockStyle.Fill;
            this.查看付款记录选择框.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold);
            this.查看付款记录选择框.Location = new System.Drawing.Point(3, 3);
            this.查看付款记录选择框.Name = "查看付款记录选择框";
            this.查看付款记录选择框.Size = new System.Drawing.Size(196, 31);
            this.查看付款记录选择框.TabIndex = 21;
            this.查看付款记录选择框.Text = "自动查询付款记录";
            this.查看付款记录选择框.UseVisualStyleBackColor = true;
            this.查看付款记录选择框.CheckedChanged += new System.EventHandler(this.查看付款记录选择框_CheckedChanged);
            // 
            // button5
            // 
            this.button5.AutoSize = true;
            this.button5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.button5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.button5.Location = new System.Drawing.Point(299, 3);
            this.button5.MinimumSize = new System.Drawing.Size(30, 19);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(62, 31);
            this.button5.TabIndex = 2;
            this.button5.Text = "查找";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.字体大小缩放度 = 0F;
            this.button5.字体样式 = System.Drawing.FontStyle.Regular;
            this.button5.Click += new System.EventHandler(this.Button5_Click);
            // 
            // textBox查找
            // 
            this.textBox查找.Location = new System.Drawing.Point(77, 3);
            this.textBox查找.Name = "textBox查找";
            this.textBox查找.Size = new System.Drawing.Size(216, 31);
            this.textBox查找.TabIndex = 1;
            // 
            // 返回按钮
            // 
            this.返回按钮.AutoSize = true;
            this.返回按钮.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.返回按钮.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.返回按钮.Dock = System.Windows.Forms.DockStyle.Right;
            this.返回按钮.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.返回按钮.Location = new System.Drawing.Point(336, 281);
            this.返回按钮.MinimumSize = new System.Drawing.Size(30, 19);
            this.返回按钮.Name = "返回按钮";
            this.返回按钮.Size = new System.Drawing.Size(62, 31);
            this.返回按钮.TabIndex = 9;
            this.返回按钮.Text = "返回";
            this.返回按钮.UseVisualStyleBackColor = true;
            this.返回按钮.字体大小缩放度 = 0F;
            this.返回按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.返回按钮.Click += new System.EventHandler(this.返回按钮_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(3, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(68, 63);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 8;
            this.pictureBox1.TabStop = false;
            // 
            // 自动排列容器1
            // 
            this.自动排列容器1.AutoSize = true;
            this.自动排列容器1.Controls.Add(this.查看付款记录选择框);
            this.自动排列容器1.Controls.Add(this.按钮1);
            this.自动排列容器1.Controls.Add(this.下一位按钮);
            this.自动排列容器1.Location = new System.Drawing.Point(3, 238);
            this.自动排列容器1.MinimumSize = new System.Drawing.Size(25, 24);
            this.自动排列容器1.Name = "自动排列容器1";
            this.自动排列容器1.Size = new System.Drawing.Size(401, 37);
            this.自动排列容器1.TabIndex = 6;
            // 
            // 按钮1
            // 
            this.按钮1.AutoSize = true;
            this.按钮1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.按钮1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.按钮1.Location = new System.Drawing.Point(205, 3);
            this.按钮1.MinimumSize = new System.Drawing.Size(30, 19);
            this.按钮1.Name = "按钮1";
            this.按钮1.Size = new System.Drawing.Size(104, 31);
            this.按钮1.TabIndex = 22;
            this.按钮1.Text = "记录列表";
            this.按钮1.UseVisualStyleBackColor = true;
            this.按钮1.字体大小缩放度 = 0F;
            this.按钮1.字体样式 = System.Drawing.FontStyle.Regular;
            this.按钮1.Click += new System.EventHandler(this.按钮1_Click);
            // 
            // 下一位按钮
            // 
            this.下一位按钮.AutoSize = true;
            this.下一位按钮.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.下一位按钮.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.下一位按钮.Location = new System.Drawing.Point(315, 3);
            this.下一位按钮.MinimumSize = new System.Drawing.Size(30, 19);
            this.下一位按钮.Name = "下一位按钮";
            this.下一位按钮.Size = new System.Drawing.Size(83, 31);
            this.下一位按钮.TabIndex = 7;
            this.下一位按钮.Text = "下一位";
            this.下一位按钮.UseVisualStyleBackColor = true;
            this.下一位按钮.字体大小缩放度 = 0F;
            this.下一位按钮.字体样式 = System.Drawing.FontStyle.Regular;
            this.下一位按钮.Click += new System.EventHandler(this.下一位按钮_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(95, 19);
            this.label1.TabIndex = 2;
            this.label1.Text = "备注昵称:";
            // 
            // 自动排列容器2
            // 
            this.自动排列容器2.AutoSize = true;
            this.自动排列容器2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.自动排列容器2.Controls.Add(this.label1);
            this.自动排列容器2.Controls.Add(this.label顾客昵称);
            this.自动排列容器2.Controls.Add(this.button1);
            this.自动排列容器2.Location = new System.Drawing.Point(3, 78);
            this.自动排列容器2.Name = "自动排列容器2";
            this.自动排列容器2.Size = new System.Drawing.Size(390, 37);
            this.自动排列容器2.TabIndex = 10;
            // 
            // 自动排列容器3
            // 
            this.自动排列容器3.AutoSize = true;
            this.自动排列容器3.Controls.Add(this.pictureBox1);
            this.自动排列容器3.Controls.Add(this.textBox查找);
            this.自动排列容器3.Controls.Add(this.button5);
            this.自动排列容器3.Location = new System.Drawing.Point(3, 3);
            this.自动排列容器3.Name = "自动排列容器3";
            this.自动排列容器3.Size = new System.Drawing.Size(364, 69);
            this.自动排列容器3.TabIndex = 11;
            // 
            // 自动排列容器4
            // 
            this.自动排列容器4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.自动排列容器4.Controls.Add(this.自动排列容器3);
            this.自动排列容器4.Controls.Add(this.自动排列容器2);
            this.自动排列容器4.Controls.Add(this.flowLayoutPanel1);
            this.自动排列容器4.Controls.Add(this.自动排列容器1);
            this.自动排列容器4.Controls.Add(this.返回按钮);
            this.自动排列容器4.Dock = System.Windows.Forms.DockStyle.Right;
            this.自动排列容器4.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.自动排列容器4.Location = new System.Drawing.Point(432, 0);
            this.自动排列容器4.Name = "自动排列容器4";
            this.自动排列容器4.Size = new System.Drawing.Size(401, 493);
            this.自动排列容器4.TabIndex = 12;
            // 
            // 顾客列表
            // 
            this.ClientSize = new System.Drawing.Size(833, 493);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.自动排列容器4);
            this.Margin = new System.Windows.Forms.Padding(6, 5, 6, 5);
            this.Name = "顾客列表";
            this.Text = "顾客";
            this.Load += new System.EventHandler(this.顾客列表_Load);
            this.Shown += new System.EventHandler(this.顾客列表_Shown);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.自动排列容器1.ResumeLayout(false);
            this.自动排列容器1.PerformLayout();
            this.自动排列容器2.ResumeLayout(false);
            this.自动排列容器2.PerformLayout();
            this.自动排列容器3.ResumeLayout(false);
            this.自动排列容器3.PerformLayout();
            this.自动排列容器4.ResumeLayout(false);
            this.自动排列容器4.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
