namespace Mir3
{
    partial class LMain
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LMain));
            this.pictureBoxClose = new System.Windows.Forms.PictureBox();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBoxShangHai = new System.Windows.Forms.PictureBox();
            this.pictureBoxBeiJing = new System.Windows.Forms.PictureBox();
            this.pictureBoxLiaoNing = new System.Windows.Forms.PictureBox();
            this.pictureBoxChongQing = new System.Windows.Forms.PictureBox();
            this.pictureBoxGuangZhou = new System.Windows.Forms.PictureBox();
            this.pictureBoxYunNan = new System.Windows.Forms.PictureBox();
            this.pictureBoxXinJiang = new System.Windows.Forms.PictureBox();
            this.pictureBoxSiChuan = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShangHai)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBeiJing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLiaoNing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxChongQing)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGuangZhou)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxYunNan)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxXinJiang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSiChuan)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBoxClose
            // 
            this.pictureBoxClose.Image = global::Mir3Launcher.Properties.Resources._000003;
            this.pictureBoxClose.Location = new System.Drawing.Point(759, 12);
            this.pictureBoxClose.Name = "pictureBoxClose";
            this.pictureBoxClose.Size = new System.Drawing.Size(30, 30);
            this.pictureBoxClose.TabIndex = 0;
            this.pictureBoxClose.TabStop = false;
            // 
            // listBox1
            // 
            this.listBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(24)))), ((int)(((byte)(16)))), ((int)(((byte)(0)))));
            this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listBox1.Font = new System.Drawing.Font("Tahoma", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.listBox1.ForeColor = System.Drawing.SystemColors.Menu;
            this.listBox1.FormattingEnabled = true;
            this.listBox1.ItemHeight = 18;
            this.listBox1.Location = new System.Drawing.Point(25, 65);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(176, 504);
            this.listBox1.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.Menu;
            this.label1.Location = new System.Drawing.Point(43, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 14);
            this.label1.TabIndex = 2;
            this.label1.Text = "待选择";
            // 
            // pictureBoxShangHai
            // 
            this.pictureBoxShangHai.Image = global::Mir3Launcher.Properties.Resources._000012;
            this.pictureBoxShangHai.Location = new System.Drawing.Point(694, 317);
            this.pictureBoxShangHai.Name = "pictureBoxShangHai";
            this.pictureBoxShangHai.Size = new System.Drawing.Size(35, 20);
            this.pictureBoxShangHai.TabIndex = 3;
            this.pictureBoxShangHai.TabStop = false;
            this.pictureBoxShangHai.Tag = "上海";
            // 
            // pictureBoxBeiJing
            // 
            this.pictureBoxBeiJing.Image = global::Mir3Launcher.Properties.Resources._000012;
            this.pictureBoxBeiJing.Location = new System.Drawing.Point(628, 223);
            this.pictureBoxBeiJing.Name = "pictureBoxBeiJing";
            this.pictureBoxBeiJing.Size = new System.Drawing.Size(35, 20);
            this.pictureBoxBeiJing.TabIndex = 3;
            this.pictureBoxBeiJing.TabStop = false;
            this.pictureBoxBeiJing.Tag = "全国";
            // 
            // pictureBoxLiaoNing
            // 
            this.pictureBoxLiaoNing.Image = global::Mir3Launcher.Properties.Resources._000012;
            this.pictureBoxLiaoNing.Location = new System.Drawing.Point(684, 190);
            this.pictureBoxLiaoNing.Name = "pictureBoxLiaoNing";
            this.pictureBoxLiaoNing.Size = new System.Drawing.Size(35, 20);
            this.pictureBoxLiaoNing.TabIndex = 3;
            this.pictureBoxLiaoNing.TabStop = false;
            this.pictureBoxLiaoNing.Tag = "辽宁";
            // 
            // pictureBoxChongQing
            // 
            this.pictureBoxChongQing.Image = global::Mir3Launcher.Properties.Resources._000012;
            this.pictureBoxChongQing.Location = new System.Drawing.Point(625, 332);
            this.pictureBoxChongQing.Name = "pictureBoxChongQing";
            this.pictureBoxChongQing.Size = new System.Drawing.Size(35, 20);
            this.pictureBoxChongQing.TabIndex = 3;
            this.pictureBoxChongQing.TabStop = false;
            this.pictureBoxChongQing.Tag = "重庆";
            // 
            // pictureBoxGuangZhou
            // 
            this.pictureBoxGuangZhou.Image = global::Mir3Launcher.Properties.Resources._000012;
            this.pictureBoxGuangZhou.Location = new System.Drawing.Point(613, 424);
            this.pictureBoxGuangZhou.Name = "pictureBoxGuangZhou";
            this.pictureBoxGuangZhou.Size = new System.Drawing.Size(35, 20);
            this.pictureBoxGuangZhou.TabIndex = 3;
            this.pictureBoxGuangZhou.TabStop = false;
            this.pictureBoxGuangZhou.Tag = "广州";
            // 
            // pictureBoxYunNan
            // 
            this.pictureBoxYunNan.Image = global::Mir3Launcher.Properties.Resources._000012;
            this.pictureBoxYunNan.Location = new System.Drawing.Point(497, 415);
            this.pictureBoxYunNan.Name = "pictureBoxYunNan";
            this.pictureBoxYunNan.Size = new System.Drawing.Size(35, 20);
            this.pictureBoxYunNan.TabIndex = 3;
            this.pictureBoxYunNan.TabStop = false;
            this.pictureBoxYunNan.Tag = "云南";
            // 
            // pictureBoxXinJiang
            // 
            this.pictureBoxXinJiang.Image = global::Mir3Launcher.Properties.Resources._000012;
            this.pictureBoxXinJiang.Location = new System.Drawing.Point(361, 179);
            this.pictureBoxXinJiang.Name = "pictureBoxXinJiang";
            this.pictureBoxXinJiang.Size = new System.Drawing.Size(35, 20);
            this.pictureBoxXinJiang.TabIndex = 3;
            this.pictureBoxXinJiang.TabStop = false;
            this.pictureBoxXinJiang.Tag = "新疆";
            // 
            // pictureBoxSiChuan
            // 
            this.pictureBoxSiChuan.Image = global::Mir3Launcher.Properties.Resources._000012;
            this.pictureBoxSiChuan.Location = new System.Drawing.Point(514, 345);
            this.pictureBoxSiChuan.Name = "pictureBoxSiChuan";
            this.pictureBoxSiChuan.Size = new System.Drawing.Size(35, 20);
            this.pictureBoxSiChuan.TabIndex = 3;
            this.pictureBoxSiChuan.TabStop = false;
            this.pictureBoxSiChuan.Tag = "四川";
            // 
            // LMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(this.pictureBoxBeiJing);
            this.Controls.Add(this.pictureBoxSiChuan);
            this.Controls.Add(this.pictureBoxXinJiang);
            this.Controls.Add(this.pictureBoxYunNan);
            this.Controls.Add(this.pictureBoxGuangZhou);
            this.Controls.Add(this.pictureBoxChongQing);
            this.Controls.Add(this.pictureBoxLiaoNing);
            this.Controls.Add(this.pictureBoxShangHai);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listBox1);
            this.Controls.Add(this.pictureBoxClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "LMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "光通登录器";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxClose)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxShangHai)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBeiJing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLiaoNing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxChongQing)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxGuangZhou)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxYunNan)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxXinJiang)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSiChuan)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBoxClose;
        private System.Windows.Forms.ListBox listBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBoxShangHai;
        private System.Windows.Forms.PictureBox pictureBoxBeiJing;
        private System.Windows.Forms.PictureBox pictureBoxLiaoNing;
        private System.Windows.Forms.PictureBox pictureBoxChongQing;
        private System.Windows.Forms.PictureBox pictureBoxGuangZhou;
        private System.Windows.Forms.PictureBox pictureBoxYunNan;
        private System.Windows.Forms.PictureBox pictureBoxXinJiang;
        private System.Windows.Forms.PictureBox pictureBoxSiChuan;
    }
}
