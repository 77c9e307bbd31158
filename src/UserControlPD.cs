/*
 * Provides a stock-entry panel for a handheld. The user types or scans an item code and presses
 * Enter, and the control looks up the stored quantity through DAL.DataSearch and shows it. The
 * user then enters a quantity and presses Enter or Save, which sends the code and quantity to
 * DAL.DataSave. On success it shows the running total and resets the form. Qty0 carries the
 * looked-up quantity from the lookup step to the save step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SmartDeviceProject_PD.Code;

namespace SmartDeviceProject_PD
{
    public class UserControlPD : UserControl
    {
        /// <summary>
        /// Every key press in the code box resets this to 0, so editing the code after a lookup
        /// drops the earlier quantity from the total shown after saving.
        /// </summary>
        private float Qty0 = 0;

        private Label lblMessage;
        private Button btnSave;
        private Label label2;
        private TextBox tbxQty;
        private TextBox tbxSN;
        private Label label1;
        private IContainer components = null;

        public UserControlPD()
        {
            InitializeComponent();
            this.Focus();
            this.tbxSN.KeyPress += new KeyPressEventHandler(tbxSN_KeyPress);
            this.tbxQty.KeyPress += new KeyPressEventHandler(tbxQty_KeyPress);
            this.btnSave.Click += new EventHandler(btnSave_Click);
            ClearUI();
        }

        /// <summary>
        /// 初始化UI
        /// </summary>
        private void ClearUI()
        {
            tbxSN.Text = "";
            tbxQty.Text = "";
            lblMessage.Text = "";
            lblMessage.BackColor = Color.FromArgb(201, 220, 233);
            tbxSN.Focus();
        }

        /// <summary>
        /// 搜索库存信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tbxSN_KeyPress(object sender, KeyPressEventArgs e)
        {
            Qty0 = 0;
            // The lookup runs only when Enter is pressed and the code has at least five
            // characters; shorter codes do nothing.
            if (this.tbxSN.Text.Length >= 5 && e.KeyChar == '\r')
            {
                object ret = DAL.DataSearch(new Part() { PN = this.tbxSN.Text });
                // A null lookup result is shown and counted as quantity 0.
                string s = (ret == null ? "0" : ret.ToString());
                Qty0 = Convert.ToSingle(s);

                lblMessage.Text = "数据结果:\r" + "商品条码:" + this.tbxSN.Text + "\r商品数量:" + s;
                lblMessage.BackColor = Color.Green;
                this.tbxQty.Focus();
            }
        }

        private void tbxQty_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter with an empty quantity saves a quantity of 1. For example, scanning a
            // code, pressing Enter, then Enter again saves 1.
            if (tbxQty.Text.Length > 0 && e.KeyChar == '\r')
            {
                // Passing nulls is harmless because btnSave_Click never reads its arguments.
                this.btnSave_Click(null, null);
            }
            else if (tbxQty.Text.Length == 0 && e.KeyChar == '\r')
            {
                tbxQty.Text = "1";
                this.btnSave_Click(null, null);
            }          
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender">控件</param>
        /// <param name="e">参数</param>
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Nothing happens while either box is empty.
            if (tbxSN.Text.Length == 0 || tbxQty.Text.Length == 0)
            {
                return;
            }
            
            if (DAL.IsNumber(this.tbxQty.Text))
            {
                // Quantities are capped at 9999, so "9999" is saved but "10000" is rejected and
                // the form is cleared.
                if (Convert.ToSingle(this.tbxQty.Text) > 9999)
                {
                    lblMessage.Text = "输入数据不合法...";
                    lblMessage.BackColor = Color.Red;
                    MessageBox.Show("输入数据不合法...", "温馨提示");
                    ClearUI();
                }
                else
                {

                int ret = DAL.DataSave(new Part() { PN = this.tbxSN.Text, Qty = Convert.ToSingle(this.tbxQty.Text) });
                // Only a return value of 1 counts as success; any other value leaves the inputs
                // and message as they were. For example, if Qty0 is 5 and 3 is entered, the total
                // shown is 8.
                if (ret == 1)
                {
                    float store = Qty0 + Convert.ToSingle(this.tbxQty.Text);
                    lblMessage.Text = "数据增加成功:\r" + "商品条码:" + this.tbxSN.Text + "\r商品数量:" + this.tbxQty.Text + "\r商品总数量:" + store.ToString();
                    lblMessage.BackColor = Color.Green;
                    MessageBox.Show("数据增加成功...", "温馨提示");
                    ClearUI();
                }
                }
             }
            else
            {
                lblMessage.Text = "输入数据不合法...";
                lblMessage.BackColor = Color.Red;
                MessageBox.Show("输入数据不合法...", "温馨提示");
                ClearUI();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and positions the child controls only; the input handlers are attached in the
        /// constructor after this runs.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.btnSave = new Button();
            this.label2 = new Label();
            this.tbxQty = new TextBox();
            this.tbxSN = new TextBox();
            this.label1 = new Label();
            this.SuspendLayout();
            // 
            // lblMessage
            // 
            this.lblMessage.BackColor = Color.FromArgb(201, 220, 233);
            this.lblMessage.Location = new Point(5, 170);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new Size(232, 92);
            // 
            // btnSave
            // 
            this.btnSave.Location = new Point(86, 124);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new Size(72, 31);
            this.btnSave.TabIndex = 3;
            this.btnSave.Text = "保存";
            // 
            // label2
            // 
            this.label2.Location = new Point(4, 63);
            this.label2.Name = "label2";
            this.label2.Size = new Size(64, 20);
            this.label2.Text = "商品数量";
            // 
            // tbxQty
            // 
            this.tbxQty.Location = new Point(3, 86);
            this.tbxQty.Name = "tbxQty";
            this.tbxQty.Size = new Size(233, 23);
            this.tbxQty.TabIndex = 9;
            // 
            // tbxSN
            // 
            this.tbxSN.Location = new Point(4, 29);
            this.tbxSN.Name = "tbxSN";
            this.tbxSN.Size = new Size(233, 23);
            this.tbxSN.TabIndex = 8;
            // 
            // label1
            // 
            this.label1.Location = new Point(3, 5);
            this.label1.Name = "label1";
            this.label1.Size = new Size(64, 20);
            this.label1.Text = "商品条码";
            // 
            // UserControlPD
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbxQty);
            this.Controls.Add(this.tbxSN);
            this.Controls.Add(this.label1);
            this.Name = "UserControlPD";
            this.Size = new Size(240, 268);
            this.ResumeLayout(false);
        }
    }
}
