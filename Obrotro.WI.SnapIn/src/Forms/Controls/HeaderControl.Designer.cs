namespace Obrotro.WI.SnapIn.Forms.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Obrotro.WI.SnapIn.Resources;

    public sealed partial class HeaderControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        private TableLayoutPanel _searchLayoutPanel;
        private PictureBox _pictureBox;
        private Label _titleLabel;
        private TextBox _searchTextBox;
        private PictureBox _searchPictureBox;
        private TableLayoutPanel _mainLayoutPanel;
        private Panel _advancedSearchContentPanel;
        private Label _advancedSearchTempLabel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this._searchLayoutPanel = new TableLayoutPanel();
            this._pictureBox = new PictureBox();
            this._titleLabel = new Label();
            this._searchTextBox = new TextBox();
            this._searchPictureBox = new PictureBox();
            this._mainLayoutPanel = new TableLayoutPanel();
            this._advancedSearchContentPanel = new Panel();
            this._advancedSearchTempLabel = new Label();
            this._searchLayoutPanel.SuspendLayout();
            ((ISupportInitialize)this._pictureBox).BeginInit();
            ((ISupportInitialize)this._searchPictureBox).BeginInit();
            this._mainLayoutPanel.SuspendLayout();
            this._advancedSearchContentPanel.SuspendLayout();
            this.SuspendLayout();

            // _searchLayoutPanel
            this._searchLayoutPanel.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this._searchLayoutPanel.AutoSize = true;
            this._searchLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._searchLayoutPanel.ColumnCount = 4;
            this._searchLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this._searchLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._searchLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this._searchLayoutPanel.ColumnStyles.Add(new ColumnStyle());
            this._searchLayoutPanel.Controls.Add(this._pictureBox, 0, 0);
            this._searchLayoutPanel.Controls.Add(this._titleLabel, 1, 0);
            this._searchLayoutPanel.Controls.Add(this._searchTextBox, 2, 0);
            this._searchLayoutPanel.Controls.Add(this._searchPictureBox, 3, 0);
            this._searchLayoutPanel.Location = new Point(0, 0);
            this._searchLayoutPanel.Margin = new Padding(0);
            this._searchLayoutPanel.Name = "_searchLayoutPanel";
            this._searchLayoutPanel.Padding = new Padding(1);
            this._searchLayoutPanel.RowCount = 1;
            this._searchLayoutPanel.RowStyles.Add(new RowStyle());
            this._searchLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            this._searchLayoutPanel.Size = new Size(310, 30);
            this._searchLayoutPanel.TabIndex = 0;

            // _pictureBox
            this._pictureBox.Anchor = AnchorStyles.None;
            this._pictureBox.Location = new Point(4, 7);
            this._pictureBox.Name = "_pictureBox";
            this._pictureBox.Size = new Size(16, 16);
            this._pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
            this._pictureBox.TabIndex = 0;
            this._pictureBox.TabStop = false;

            // _titleLabel
            this._titleLabel.Anchor = AnchorStyles.Left;
            this._titleLabel.AutoSize = true;
            this._titleLabel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._titleLabel.ForeColor = SystemColors.ControlText;
            this._titleLabel.Location = new Point(26, 7);
            this._titleLabel.Margin = new Padding(3, 4, 3, 4);
            this._titleLabel.Name = "_titleLabel";
            this._titleLabel.Size = new Size(60, 16);
            this._titleLabel.TabIndex = 0;
            this._titleLabel.Text = "Header";

            // _searchTextBox
            this._searchTextBox.Location = new Point(93, 5);
            this._searchTextBox.Margin = new Padding(4, 4, 0, 4);
            this._searchTextBox.Name = "_searchTextBox";
            this._searchTextBox.Size = new Size(194, 20);
            this._searchTextBox.TabIndex = 1;
            this._searchTextBox.Text = "Search";

            // _searchPictureBox
            this._searchPictureBox.Anchor = AnchorStyles.Left;
            this._searchPictureBox.Image = Images.BulletArrowDown;
            this._searchPictureBox.Location = new Point(290, 7);
            this._searchPictureBox.Name = "_searchPictureBox";
            this._searchPictureBox.Size = new Size(16, 16);
            this._searchPictureBox.TabIndex = 4;
            this._searchPictureBox.TabStop = false;
            this._searchPictureBox.Click += new System.EventHandler(this.SearchPictureBox_Click);

            // _mainLayoutPanel
            this._mainLayoutPanel.AutoSize = true;
            this._mainLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._mainLayoutPanel.BackColor = Color.Transparent;
            this._mainLayoutPanel.ColumnCount = 1;
            this._mainLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this._mainLayoutPanel.Controls.Add(this._searchLayoutPanel, 0, 0);
            this._mainLayoutPanel.Controls.Add(this._advancedSearchContentPanel, 0, 1);
            this._mainLayoutPanel.Dock = DockStyle.Fill;
            this._mainLayoutPanel.Location = new Point(0, 0);
            this._mainLayoutPanel.Name = "_mainLayoutPanel";
            this._mainLayoutPanel.RowCount = 2;
            this._mainLayoutPanel.RowStyles.Add(new RowStyle());
            this._mainLayoutPanel.RowStyles.Add(new RowStyle());
            this._mainLayoutPanel.Size = new Size(310, 143);
            this._mainLayoutPanel.TabIndex = 1;

            // _advancedSearchContentPanel
            this._advancedSearchContentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._advancedSearchContentPanel.AutoSize = true;
            this._advancedSearchContentPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this._advancedSearchContentPanel.Controls.Add(this._advancedSearchTempLabel);
            this._advancedSearchContentPanel.Location = new Point(3, 33);
            this._advancedSearchContentPanel.Name = "_advancedSearchContentPanel";
            this._advancedSearchContentPanel.Size = new Size(304, 107);
            this._advancedSearchContentPanel.TabIndex = 1;

            // _advancedSearchTempLabel
            this._advancedSearchTempLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._advancedSearchTempLabel.Location = new Point(17, 17);
            this._advancedSearchTempLabel.Margin = new Padding(20);
            this._advancedSearchTempLabel.MinimumSize = new Size(200, 70);
            this._advancedSearchTempLabel.Name = "_advancedSearchTempLabel";
            this._advancedSearchTempLabel.Size = new Size(267, 70);
            this._advancedSearchTempLabel.TabIndex = 0;
            this._advancedSearchTempLabel.Text = "We will place advanced search criteria here. Advanced search criteria can be specific to the selected object type.";

            // HeaderControl
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.AutoSize = true;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this._mainLayoutPanel);
            this.DoubleBuffered = true;
            this.Name = "HeaderControl";
            this.Size = new Size(310, 143);
            this.Paint += new PaintEventHandler(this.Self_Paint);
            this._searchLayoutPanel.ResumeLayout(false);
            this._searchLayoutPanel.PerformLayout();
            ((ISupportInitialize)this._pictureBox).EndInit();
            ((ISupportInitialize)this._searchPictureBox).EndInit();
            this._mainLayoutPanel.ResumeLayout(false);
            this._mainLayoutPanel.PerformLayout();
            this._advancedSearchContentPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
