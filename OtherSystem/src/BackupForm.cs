/*
 * Shows a one-shot local backup dialog for the database file at the path passed to the
 * constructor. On Load it swaps in a loading panel and runs the backup through the shared
 * DBBackupManager instance. It then rebuilds the window as a success panel or a failure panel,
 * depending on the Boolean result. Each panel clears all controls and recreates them in code, so
 * the designer only supplies window size, icon and style. The shortened database name in _dbName
 * is what the manager's LastDBFileInfo is queried with to find the newest backup file.
 */
using System;
using System.Windows.Forms;

namespace OtherSystem
{
    public partial class BackupForm : Form
    {
        public BackupForm(string sourcePath)
        {
            InitializeComponent();
            // The name keeps only the text before the first underscore, so "orders_backup.db"
            // gives "orders", "a_b_c.db" gives "a", and "orders.db" stays "orders".
            _sourcePath = sourcePath;
            _dbName = System.IO.Path.GetFileNameWithoutExtension(_sourcePath);
            if (!String.IsNullOrEmpty(_dbName)){
                var fname = _dbName.Split('_');
                if(fname.Length>1){
                    _dbName = fname[0];
                }            
            }
            this.BackColor = System.Drawing.Color.White;
        }
        
        private void BackupForm_Load(object sender, EventArgs e)
        {
            // The backup runs synchronously inside Load, so the form's handler does not return
            // until BackupDB finishes.
            BarkupDB();    
        }

        private void BarkupDB(){
            // The close button stays hidden while the backup runs; both result panels turn it back
            // on.
            ControlBox = false;            
            this.Text = "备份中";            
            AddLoadingForm(); 
            
            // The manager's Boolean result alone picks the panel; the loading panel is cleared by
            // whichever one is added next.
            if(Tool.DBBackupManager.GetInstance().BackupDB(_sourcePath)){
                AddBarkupSuccessForm();
            }else{
                AddBarkupFailForm();
            }
        }
       
        private void AddLoadingForm(){
            this.Controls.Clear();
            var picLoading = new PictureBox();           
            picLoading.Image = Properties.Resources.loading;  
            picLoading.Size = new System.Drawing.Size(43,46);  
            picLoading.SizeMode = PictureBoxSizeMode.AutoSize;      
            // Centres the picture horizontally using its width after AutoSize has applied the
            // image size.
            var x = (int)((this.ClientRectangle.Width - picLoading.Size.Width)*0.5);                                      
            picLoading.Location = new System.Drawing.Point(x,50);
            this.Controls.Add(picLoading);            
            var loadingLabel = new Label();
            loadingLabel.Text = "正在进行本地数据备份，请稍后.....";   
            // The label spans the full client width and centres its text, so no x offset has to be
            // computed.
            loadingLabel.Location = new System.Drawing.Point(0,126);
            loadingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;                        
            loadingLabel.Size = new System.Drawing.Size(this.ClientRectangle.Width,20);
            loadingLabel.Font = new System.Drawing.Font("宋体",12f);    
            this.Controls.Add(loadingLabel);            
        }

        private void AddBarkupSuccessForm(){
            this.Controls.Clear();
            ControlBox = true;              
            this.Text = "成功";           
            var successLabel = new Label();
            successLabel.Text = "本地数据备份成功";   
            successLabel.Location = new System.Drawing.Point(0,50);
            successLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;                        
            successLabel.Size = new System.Drawing.Size(this.ClientRectangle.Width,20);
            successLabel.Font = new System.Drawing.Font("宋体",12f);            
            this.Controls.Add(successLabel); 
            
            var pathLabel = new Label();            
            pathLabel.Location = new System.Drawing.Point(20,96);
            pathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;                                    
            pathLabel.Size = new System.Drawing.Size(this.ClientRectangle.Width - 40,50);
            pathLabel.Font = new System.Drawing.Font("宋体",10.5f);                        
            this.Controls.Add(pathLabel);                               
            // Asks the manager for the newest backup file matching the shortened name, and shows
            // its full path.
            var info = Tool.DBBackupManager.GetInstance().LastDBFileInfo(_dbName);        
            pathLabel.Text = info.FullName;                               
            
            var btn = new BorderButton(); 
            btn.Size = new System.Drawing.Size(140,30);    
            // At the designer's 444-pixel client width, this gives (444 - 140) * 0.5 = 152, which
            // centres the button.
            var x = (int)((this.ClientRectangle.Width - btn.Size.Width)*0.5);                                      
            btn.Location = new System.Drawing.Point(x,152); 
            btn.Text = "在文件夹中显示";
            btn.Click+=show_file_btn_Click;   
            this.Controls.Add(btn); 
            
            // After the backup succeeds, a background task waits 600 ms and then deletes the
            // source file, if it still exists.
            new System.Threading.Tasks.Task(()=>{
                System.Threading.Thread.Sleep(600);
                if(System.IO.File.Exists(_sourcePath)){
                    System.IO.File.Delete(_sourcePath);
                }
            }).Start();   
            
        }   

          
        private void show_file_btn_Click(object sender, EventArgs e)
        {                     
          // This drops the last path segment and keeps the trailing separator, so
          // "C:\bak\orders.db" becomes "C:\bak\". Starting a folder path opens it in Explorer.
          var fileStr = "";
          // The path is looked up again at click time rather than read from the label.
          var file = Tool.DBBackupManager.GetInstance().LastDBFileInfo(_dbName).FullName;
          var files = file.Split(System.IO.Path.DirectorySeparatorChar);
          for (int i = 0; i < files.Length; i++)
          {
               if(i!= files.Length -1 ){
                     fileStr += files[i] + System.IO.Path.DirectorySeparatorChar;
               }
          }
                          
           System.Diagnostics.Process.Start(fileStr);
        }
        
         private void AddBarkupFailForm(){
            this.Controls.Clear();
            ControlBox = true;              
            this.Text = "失败";           
            var failLabel = new Label();
            failLabel.Text = "本地数据备份失败";   
            failLabel.Location = new System.Drawing.Point(0,50);
            failLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;                        
            failLabel.Size = new System.Drawing.Size(this.ClientRectangle.Width,20);
            failLabel.Font = new System.Drawing.Font("宋体",12f);            
            this.Controls.Add(failLabel); 
            
            var pathLabel = new Label();            
            pathLabel.Location = new System.Drawing.Point(20,96);
            pathLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;                                    
            pathLabel.Size = new System.Drawing.Size(this.ClientRectangle.Width - 40,50);
            pathLabel.Font = new System.Drawing.Font("宋体",10.5f);                        
            this.Controls.Add(pathLabel);                               
            // Repeats the constructor's underscore rule on the source path to get the same lookup
            // name.
            var fname = System.IO.Path.GetFileNameWithoutExtension(_sourcePath);
            var fnames = fname.Split('_');
            if(fnames.Length>1){
                fname = fnames[0];
            }        
            
            var info = Tool.DBBackupManager.GetInstance().LastDBFileInfo(fname);               
            // On failure there may be no matching backup file, so the path label is filled only
            // when one is found.
            if(info!=null){
                pathLabel.Text = info.FullName; 
            }  
                            
            
            var btn = new DAButton(); 
            btn.Size = new System.Drawing.Size(100,30);     
            var x = (int)((this.ClientRectangle.Width - btn.Size.Width)*0.5);                                      
            btn.Location = new System.Drawing.Point(x,152); 
            btn.Text = "重试";
            btn.Click+=retryButton_Click;   
            this.Controls.Add(btn);      
            
        }
        private void retryButton_Click(object sender, EventArgs e)
        {
            // Retrying runs the whole cycle again: the close button is hidden, the loading panel
            // appears, the backup runs, and a fresh result panel is built.
            BarkupDB();
        }
               
    }
}
