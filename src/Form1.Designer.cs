namespace VF_Device_Config
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.device_list_box = new System.Windows.Forms.ListBox();
            this.refresh_button = new System.Windows.Forms.Button();
            this.connect_button = new System.Windows.Forms.Button();
            this.serial_number_text_box = new System.Windows.Forms.TextBox();
            this.serial_number_button = new System.Windows.Forms.Button();
            this.calibration_button = new System.Windows.Forms.Button();
            this.bootloader_button = new System.Windows.Forms.Button();
            this.command_combo_box = new System.Windows.Forms.ComboBox();
            this.send_command_button = new System.Windows.Forms.Button();
            this.config_text_box = new System.Windows.Forms.TextBox();
            this.send_config_button = new System.Windows.Forms.Button();
            this.data_text_box = new System.Windows.Forms.TextBox();
            this.send_data_button = new System.Windows.Forms.Button();
            this.log_list_box = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // device_list_box
            // 
            this.device_list_box.Location = new System.Drawing.Point(12, 12);
            this.device_list_box.Name = "device_list_box";
            this.device_list_box.Size = new System.Drawing.Size(250, 95);
            this.device_list_box.TabIndex = 0;
            // 
            // refresh_button
            // 
            this.refresh_button.Location = new System.Drawing.Point(268, 12);
            this.refresh_button.Name = "refresh_button";
            this.refresh_button.Size = new System.Drawing.Size(120, 25);
            this.refresh_button.TabIndex = 1;
            this.refresh_button.Text = "Refresh";
            this.refresh_button.Click += new System.EventHandler(this.refresh_button_Click);
            // 
            // connect_button
            // 
            this.connect_button.Location = new System.Drawing.Point(268, 43);
            this.connect_button.Name = "connect_button";
            this.connect_button.Size = new System.Drawing.Size(120, 25);
            this.connect_button.TabIndex = 2;
            this.connect_button.Text = "Connect";
            this.connect_button.Click += new System.EventHandler(this.connect_button_Click);
            // 
            // serial_number_text_box
            // 
            this.serial_number_text_box.Location = new System.Drawing.Point(12, 120);
            this.serial_number_text_box.Name = "serial_number_text_box";
            this.serial_number_text_box.Size = new System.Drawing.Size(250, 20);
            this.serial_number_text_box.TabIndex = 3;
            // 
            // serial_number_button
            // 
            this.serial_number_button.Location = new System.Drawing.Point(268, 118);
            this.serial_number_button.Name = "serial_number_button";
            this.serial_number_button.Size = new System.Drawing.Size(120, 25);
            this.serial_number_button.TabIndex = 4;
            this.serial_number_button.Text = "Set serial number";
            this.serial_number_button.Click += new System.EventHandler(this.serial_number_button_Click);
            // 
            // calibration_button
            // 
            this.calibration_button.Location = new System.Drawing.Point(12, 150);
            this.calibration_button.Name = "calibration_button";
            this.calibration_button.Size = new System.Drawing.Size(120, 25);
            this.calibration_button.TabIndex = 5;
            this.calibration_button.Text = "Start calibration";
            this.calibration_button.Click += new System.EventHandler(this.calibration_button_Click);
            // 
            // bootloader_button
            // 
            this.bootloader_button.Location = new System.Drawing.Point(142, 150);
            this.bootloader_button.Name = "bootloader_button";
            this.bootloader_button.Size = new System.Drawing.Size(160, 25);
            this.bootloader_button.TabIndex = 6;
            this.bootloader_button.Text = "Firmware update mode";
            this.bootloader_button.Click += new System.EventHandler(this.bootloader_button_Click);
            // 
            // command_combo_box
            // 
            this.command_combo_box.Location = new System.Drawing.Point(12, 185);
            this.command_combo_box.Name = "command_combo_box";
            this.command_combo_box.Size = new System.Drawing.Size(250, 21);
            this.command_combo_box.TabIndex = 7;
            // 
            // send_command_button
            // 
            this.send_command_button.Location = new System.Drawing.Point(268, 183);
            this.send_command_button.Name = "send_command_button";
            this.send_command_button.Size = new System.Drawing.Size(120, 25);
            this.send_command_button.TabIndex = 8;
            this.send_command_button.Text = "Send command";
            this.send_command_button.Click += new System.EventHandler(this.send_command_button_Click);
            // 
            // config_text_box
            // 
            this.config_text_box.Location = new System.Drawing.Point(12, 216);
            this.config_text_box.Name = "config_text_box";
            this.config_text_box.Size = new System.Drawing.Size(250, 20);
            this.config_text_box.TabIndex = 9;
            // 
            // send_config_button
            // 
            this.send_config_button.Location = new System.Drawing.Point(268, 214);
            this.send_config_button.Name = "send_config_button";
            this.send_config_button.Size = new System.Drawing.Size(120, 25);
            this.send_config_button.TabIndex = 10;
            this.send_config_button.Text = "Send config";
            this.send_config_button.Click += new System.EventHandler(this.send_config_button_Click);
            // 
            // data_text_box
            // 
            this.data_text_box.Location = new System.Drawing.Point(12, 247);
            this.data_text_box.Name = "data_text_box";
            this.data_text_box.Size = new System.Drawing.Size(250, 20);
            this.data_text_box.TabIndex = 11;
            // 
            // send_data_button
            // 
            this.send_data_button.Location = new System.Drawing.Point(268, 245);
            this.send_data_button.Name = "send_data_button";
            this.send_data_button.Size = new System.Drawing.Size(120, 25);
            this.send_data_button.TabIndex = 12;
            this.send_data_button.Text = "Send data";
            this.send_data_button.Click += new System.EventHandler(this.send_data_button_Click);
            // 
            // log_list_box
            // 
            this.log_list_box.Location = new System.Drawing.Point(12, 280);
            this.log_list_box.Name = "log_list_box";
            this.log_list_box.Size = new System.Drawing.Size(376, 160);
            this.log_list_box.TabIndex = 13;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(400, 452);
            this.Controls.Add(this.device_list_box);
            this.Controls.Add(this.refresh_button);
            this.Controls.Add(this.connect_button);
            this.Controls.Add(this.serial_number_text_box);
            this.Controls.Add(this.serial_number_button);
            this.Controls.Add(this.calibration_button);
            this.Controls.Add(this.bootloader_button);
            this.Controls.Add(this.command_combo_box);
            this.Controls.Add(this.send_command_button);
            this.Controls.Add(this.config_text_box);
            this.Controls.Add(this.send_config_button);
            this.Controls.Add(this.data_text_box);
            this.Controls.Add(this.send_data_button);
            this.Controls.Add(this.log_list_box);
            this.Name = "Form1";
            this.Text = "VF Device Config";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal System.Windows.Forms.ListBox device_list_box;
        internal System.Windows.Forms.Button refresh_button;
        internal System.Windows.Forms.Button connect_button;
        internal System.Windows.Forms.TextBox serial_number_text_box;
        internal System.Windows.Forms.Button serial_number_button;
        internal System.Windows.Forms.Button calibration_button;
        internal System.Windows.Forms.Button bootloader_button;
        internal System.Windows.Forms.ComboBox command_combo_box;
        internal System.Windows.Forms.Button send_command_button;
        internal System.Windows.Forms.TextBox config_text_box;
        internal System.Windows.Forms.Button send_config_button;
        internal System.Windows.Forms.TextBox data_text_box;
        internal System.Windows.Forms.Button send_data_button;
        internal System.Windows.Forms.ListBox log_list_box;
    }
}
