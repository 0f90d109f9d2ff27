/*
 * Dialog that guides the user through importing offline records from a PF680 device and reports
 * progress. It subscribes to the Pfm680DeviceListenter singleton for record, device-state, link
 * and sync events and posts each to the SynchronizationContext captured in the constructor. On
 * that thread it moves between steps via UpdateState and refreshes the counts read from the
 * listener. While open, it sets GlobalAttributes.FvcReceiveType and the static IsShow flag.
 * Closing the form resets both, removes the five event handlers and clears the sync callback.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Pfm680Driver.Data;
using Pfm680Driver;
using BasicModule;
using System.Threading;
using DetectionSystem.Control;

namespace DetectionSystem.Views.Home
{
    public partial class Alert680ImportDataForm : DetectionSystem.Views.Vendor.Forms.AlertBaseForm
    {
        /// <summary>
        /// Step last passed to UpdateState; the device-state handler reads it to tell a finished
        /// import from a fresh start.
        /// </summary>
        int _state = 0;
        /// <summary>
        /// Counts copied from the listener; the labels show them as the received total and the
        /// verified total.
        /// </summary>
        int _importDataTotalCount = 0;
        int _total = 0;

        SynchronizationContext mSycContext = null;
        /// <summary>
        /// Public static flag, true from construction until FormClosed, so it is visible outside
        /// the class as a sign that the dialog is open.
        /// </summary>
        public static bool IsShow = false;
        public Alert680ImportDataForm(int state)
        {
            // Switches the global receive mode to offline import while this dialog exists;
            // FormClosed sets it back to none.
            GlobalAttributes.FvcReceiveType = GlobalAttributes.FvcReceiveTypeEnum.FvcReceiveType680OffLineing;
            mSycContext = SynchronizationContext.Current;
            _importDataTotalCount = Pfm680DeviceListenter.GetInstance().ImportDataTotalCount;
            _total = Pfm680DeviceListenter.GetInstance().TotalCount;
            Pfm680DeviceListenter.GetInstance().FvcDataRecordReceived +=new Pfm680DeviceListenter.FvcDataRecordReceivedHandler(FvcDataRecordReceived);
            Pfm680DeviceListenter.GetInstance().MvvDataRecordReceived += new Pfm680DeviceListenter.MvvDataRecordReceivedHandler(MvvDataRecordReceived);
            Pfm680DeviceListenter.GetInstance().VcDataRecordReceived += new Pfm680DeviceListenter.VcDataRecordReceivedHandler(VcDataRecordReceived);
            Pfm680DeviceListenter.GetInstance().DeviceStateChanged +=new Pfm680DeviceListenter.DeviceStatechangedHandler(Pfm680DeviceStateChanged);
            Pfm680DeviceListenter.GetInstance().LinkerConnectionChanged += new Pfm680DeviceListenter.LinkerConnectionChangedHandler(LinkerConnectionChanged);
            // Assigned with = rather than +=, so this replaces whatever sync callback the listener
            // held, and closing sets it to null.
            Pfm680DeviceListenter.GetInstance().SyncInfoReceived = SyncInfoReceived;
            IsShow = true;
            FormClosed += new FormClosedEventHandler(Alert680ImportDataForm_FormClosed);
            

            // Controls exist only after this call, so InitForm and UpdateState must follow it.
            InitializeComponent();
            InitForm();
            UpdateState(state);
        }

        /// <summary>
        /// Undoes the constructor's setup. Removing a freshly created delegate works because
        /// delegate removal matches by target and method.
        /// </summary>
        void Alert680ImportDataForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            IsShow = false;
            GlobalAttributes.FvcReceiveType = GlobalAttributes.FvcReceiveTypeEnum.FvcReceiveTypeNone;
            Pfm680DeviceListenter.GetInstance().FvcDataRecordReceived -= new Pfm680DeviceListenter.FvcDataRecordReceivedHandler(FvcDataRecordReceived);
            Pfm680DeviceListenter.GetInstance().MvvDataRecordReceived -= new Pfm680DeviceListenter.MvvDataRecordReceivedHandler(MvvDataRecordReceived);
            Pfm680DeviceListenter.GetInstance().VcDataRecordReceived -= new Pfm680DeviceListenter.VcDataRecordReceivedHandler(VcDataRecordReceived);
            Pfm680DeviceListenter.GetInstance().DeviceStateChanged -= new Pfm680DeviceListenter.DeviceStatechangedHandler(Pfm680DeviceStateChanged);
            Pfm680DeviceListenter.GetInstance().LinkerConnectionChanged -= new Pfm680DeviceListenter.LinkerConnectionChangedHandler(LinkerConnectionChanged);
            Pfm680DeviceListenter.GetInstance().SyncInfoReceived = null;
        }

        private void InitForm()
        {
            lbl_detail3.Font = lbl_detail1.Font = ResourceCulture.GetFont(10.5f);
            lbl_detail3.ForeColor = lbl_detail1.ForeColor = CommonColor.TextColorWithBreathDarkGray;
            
            lbl_detail3.TextAlign = ContentAlignment.TopLeft;
            lbl_detail2.TextAlign = ContentAlignment.MiddleCenter;
            lbl_detail1.TextAlign = ContentAlignment.TopLeft;

            // Places the details under the title. The title's designer box ends at 330+23 = 353,
            // so detail1 and detail2 both go to Y 378, and detail3 goes to 378+23+35 = 436.
            // detail1 and detail2 can share a row because no step shows both.
            lbl_detail1.Location = new Point(60, GetMaxHeight(lbl_title)+25);
            lbl_detail2.Location = new Point(0, GetMaxHeight(lbl_title)+25);
            lbl_detail3.Location = new Point(35, GetMaxHeight(lbl_detail2)+35);
            lbl_detail1.Size = new Size(250, 90);
        }

          /// <summary>
          /// Posts a UI refresh and passes the listener's IsSyncInfoReceived value straight back to
          /// the caller.
          /// </summary>
          private bool SyncInfoReceived(DataSyncInfo syncInfo, Pfm680Device device)
        {
            mSycContext.Post(SyncInfoReceived, null);
            return Pfm680DeviceListenter.GetInstance().IsSyncInfoReceived;
        }
        private void SyncInfoReceived(object state)
        {
            // Refreshes only the verified total; the received count shown is whatever
            // _importDataTotalCount last held.
            _total = Pfm680DeviceListenter.GetInstance().TotalCount;
            lbl_detail2.Text = "已接收：" + _importDataTotalCount + " 条测量数据（已验证"+_total+"条数据）";
        }
        private void  LinkerConnectionChanged(Boolean isReady)
        {
            mSycContext.Post(LinkerConnectionChanged, isReady);
        }
        private void LinkerConnectionChanged(object state)
        {
            // The boxed bool round-trips through ToString and Boolean.Parse. A lost link jumps
            // straight to the complete step, whatever the current step is.
            Boolean isReady = Boolean.Parse(state.ToString());
            if (!isReady)
            {
                UpdateState(2);
            }
        }
        private void Pfm680DeviceStateChanged(int deviceState, Pfm680Device device)
        {
            mSycContext.Post(Pfm680DeviceStateChanged,device);
        }
        private void Pfm680DeviceStateChanged(object state)
        {
            Pfm680Device device = (Pfm680Device)state;
            // DeviceState 9 starts the receiving step. DeviceState 1 completes an import already
            // under way; otherwise it resets the received count and shows the instructions again.
            // Any other state leaves the dialog unchanged.
            if (9 == device.DeviceState)
            {
                UpdateState(1);
            }
            else if (1 == device.DeviceState)
            {
                if (_state == 1)
                {
                    UpdateState(2);
                }
                else
                {
                    _importDataTotalCount = 0;
                    UpdateState(0);
                }
            }
        }

        private void FvcDataRecordReceived(FvcDataRecord dataRecord, Pfm680Device device)
        {
            // All three record kinds end in UpdateNumberForm, which rereads both counts from the
            // listener rather than counting records here.
            Dictionary<string,object> newDic = new Dictionary<string,object>();
            newDic["dataRecord"] = dataRecord;
            newDic["device"] = device;
            mSycContext.Post(FvcDataRecordReceived, newDic);
        }
        private void FvcDataRecordReceived(object state)
        {
            UpdateNumberForm();
        }

        private void VcDataRecordReceived(VcDataRecord dataRecord, Pfm680Device device)
        {
            mSycContext.Post(VcDataRecordReceived, null);
        }
        private void VcDataRecordReceived(object state)
        {
            UpdateNumberForm();
        }

        private void MvvDataRecordReceived(MvvDataRecord dataRecord, Pfm680Device device)
        {
            mSycContext.Post(MvvDataRecordReceived, null);
        }
        private void MvvDataRecordReceived(object state)
        {
            UpdateNumberForm();
        }

        private void UpdateNumberForm()
        {
            _importDataTotalCount = Pfm680DeviceListenter.GetInstance().ImportDataTotalCount;
            _total = Pfm680DeviceListenter.GetInstance().TotalCount;
            lbl_detail2.Text = "已接收：" + _importDataTotalCount + " 条测量数据（已验证" + _total + "条数据）";
        }
    
       
        // 0:等待接收  1：正在接收  2：接收完成
        private void UpdateState(int state)
        {
            // Any value other than 0 or 1 takes the completion branch. The receiving step hides
            // the control box so the title bar offers no close button; the other two steps restore
            // it.
            _state = state;
            if (state == 0)
            {
                this.Text = "PF680离线数据导入";
                this.ControlBox = true;
                this.pb_icon.Image = Properties.Resources.import680Data;
                this.lbl_title.Text = @"PF680「数据同步」操作步骤：";
                this.lbl_detail1.Text = "1. 打开仪器，点击仪器“主界面”\n\n" +
                    "2. 点击“历史数据”\n\n" +
                    "3. 点击右上角“+”选择“同步数据”";
                this.lbl_detail1.Visible = true;
                this.lbl_detail2.Visible = this.lbl_detail3.Visible =false ;
            }
            else if (state == 1)
            {
                this.Text = "PF680离线数据导入中";
                this.ControlBox = false;
                this.pb_icon.Image = Properties.Resources.import680Dataing;
                this.lbl_title.Text = "系统接收数据中";
                this.lbl_detail2.Text = "已接收：" + _importDataTotalCount + " 条测量数据（已验证"+_total+"条数据）";
                this.lbl_detail3.Text = "1.数据接收的过程中，您将暂时无法操作软件系统，您可以选择在仪器中中止。\n" +
                    "2.离线导入数据不提供实时曲线详情";
                this.lbl_detail3.Size = new Size(308, 80);
                this.lbl_detail1.Visible = false;
                this.lbl_detail2.Visible = this.lbl_detail3.Visible = true;


            }
            else 
            {
                this.Text = "PF680离线数据导入完成";
                this.ControlBox = true;
                this.pb_icon.Image = Properties.Resources.import680Dataing;
                this.lbl_title.Text = "系统接收完成";
                // The completion text shows only the received count and omits the verified total.
                lbl_detail2.Text = "新增：" + _importDataTotalCount + " 条测量数据";
                lbl_detail3.Visible = this.lbl_detail1.Visible = false;
                lbl_detail2.Visible = true;
            
            }
        }

        /// <summary>
        /// Right edge of a control, X plus width; GetMaxHeight gives the bottom edge the same way
        /// and feeds InitForm's layout.
        /// </summary>
        private int GetMaxWidth(System.Windows.Forms.Control c)
        {
            return c.Location.X + c.Size.Width;
        }
        private int GetMaxHeight(System.Windows.Forms.Control c)
        {
            return c.Location.Y + c.Size.Height;
        }
    }
}
