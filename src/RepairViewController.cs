using System;
using System.CodeDom.Compiler;
using Foundation;
using UIKit;
using System.IO;
using System.Threading;
using PelsaVo.DispatchApi;
using System.Threading.Tasks;
using ZXing.Mobile;

namespace PelsaVo
{
    [Register("RepairViewController")]
    partial class RepairViewController : UIViewController
    {
        AssignItem _item;
        DataDetail _detail;
        Action<string> _photoTaken;

        public void SetItem(AssignItem item)
        {
            _item = item;
        }

        public void SetItem(AssignItem item, DataDetail detail)
        {
            _item = item;
            RestoreDataDetail(detail);
        }

        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            ReadDaq();
            LoadPickerData();
            setViewBorder(view1);
            setViewBorder(view2);
            assignPostEvent();
            assignScanEvent();
            assignImageEvent();
        }

        public override void ViewDidAppear(bool animated)
        {
            base.ViewDidAppear(animated);

            Preferences.IsCurrentIndex = false;

            if (Preferences.IsCurrentPage && Preferences.EnableSave)
            {
                DataDetail bak = FileOperation.fileDataDetail;

                RestoreDataDetail(bak);
            }
        }

        void ReadDaq()
        {
            DAQObj info = base.Storyboard.InstantiateViewController("AppBarcodeViewController") as DAQObj;
            var daqInfo = info.ReadDaqRef;
            if (daqInfo.IsExist == true)
            {
                textInnerBarcode.Text = daqInfo.InnerUnitBarcode;
                textOutterBarcode.Text = daqInfo.OutterUnitBarcode;
                textItemCode.Text = daqInfo.prodCode;
            }

        }

        private void SetImg(int index,string path)
        {
            if (index == 1)
            {
                FileOperation.fileImageNum1 = path;
            }
            else if (index == 2)
            {
                FileOperation.fileImageNum2 = path;
            }
        }

        private void assignPostEvent()
        {
            btPost.TouchUpInside += (sender, e) =>
            {
                GetDataDetail();
                var files = FileOperation.ReadFileItems(FileOperation.fileImageNum1, FileOperation.fileImageNum2);
                DispatchServer.Current.DAQItemAsync(_item == null ? null : _item.ExternalCode, _detail, files, (success, message) =>
                {
                    FileOperation.fileDataDetail = _detail;
                    var alert = UIAlertController.Create(message, null, UIAlertControllerStyle.Alert);
                    if (success)
                    {
                        alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, action => OnBackToItem(action, EventArgs.Empty)));
                    }
                    else
                    {
                        alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
                    }
                    PresentViewController(alert, true, null);
                });
            };
        }

        void BackToItem()
        {
            var sb = UIStoryboard.FromName("Main", null);
            var view = sb.InstantiateViewController("NewPendingItemsViewController") as NewPendingItemsViewController;
            var root = sb.InstantiateViewController("IndexTabBarController");
            Preferences.SaveDetail = false;
            view.SetInstallStatus(InstallStatus.DEEM);
            ViewControllerUtil.ChangeRoot(root, view);

        }

        void RestoreDataDetail(DataDetail bak)
        {
            textInnerBarcode.Text = bak.InnerUnitBarcode;
            textOutterBarcode.Text = bak.OutterUnitBarcode;
            textItemCode.Text = bak.ProdCode;
            textItem.Text = bak.RepairItem;
            textTrouble.Text = bak.Trouble;
            textOldCode.Text = bak.OldCode;
            textNewCode.Text = bak.NewCode;
            textOldCompressorCode.Text = bak.OldCompressorCode;
            textNewCompressorCode.Text = bak.NewCompressorCode;
            textRemark.Text = bak.Remark;
        }

        void GetDataDetail()
        {
            _detail = new DataDetail
            {
                InnerUnitBarcode = textInnerBarcode.Text,
                OutterUnitBarcode = textOutterBarcode.Text,
                ProdCode = textItemCode.Text,
                RepairItem = textItem.Text,
                Trouble = textTrouble.Text,
                OldCode = textOldCode.Text,
                NewCode = textNewCode.Text,
                OldCompressorCode = textOldCompressorCode.Text,
                NewCompressorCode = textNewCompressorCode.Text,
                Remark = textRemark.Text
            };
        }

        void SetViewDelegate()
        {

        }
        void SetRepairItem(bool success,String message,CascadeItems items)
        {
            var alert = UIAlertController.Create(message,null,UIAlertControllerStyle.Alert);
            if(success)
            {
                alert.AddAction(UIAlertAction.Create("OK",UIAlertActionStyle.Default,null));
                LoadPickerData(true, false);
            }
            else
            {
                alert.AddAction(UIAlertAction.Create("OK",UIAlertActionStyle.Default,null));
            }
            PresentViewController(alert, true, null);

        }
        void SetRepairTrouble(bool success,String message,CascadeItems items)
        {
            var alert = UIAlertController.Create(message,null,UIAlertControllerStyle.Alert);
            if(success)
            {
                alert.AddAction(UIAlertAction.Create("OK",UIAlertActionStyle.Default,null));
                LoadPickerData(false, true);
            }
            else
            {
                alert.AddAction(UIAlertAction.Create("OK", UIAlertActionStyle.Default, null));
            }
            PresentViewController(alert, true, null);
        }

        void LoadPickerData()
        {
            DataDetail data = new DataDetail();
            data.funcQuery = FuncQuery.GetRepairItems;
            data.AssignItem = new AssignItem() { Code = Login.Code };
            App.Task.DoGetRepairItem(data, SetRepairItem);

            data.funcQuery = FuncQuery.GetRepairTrouble;
            App.Task.DoGetRepairTrouble(data, SetRepairTrouble);

            data.funcQuery = FuncQuery.GetRepairAssistance;
            data.AssignItem = new AssignItem() { Code = Login.Code };
            App.Task.DoGetRepairItem(data, SetRepairItem);
        }

        void LoadPickerData(bool showRepair, bool showTrouble)
        {
            if (showRepair)
            {
                AssignComboBoxEvent(textItem, viewItem, AppDelegate.ListRepairItems);
                AssignComboBoxEvent(textOldCode, viewOldCode, AppDelegate.ListRepairAssistance);
                AssignComboBoxEvent(textNewCode, viewNewCode, AppDelegate.ListRepairAssistance);
            }
            if (showTrouble)
            {
                AssignComboBoxEvent(textTrouble, viewTrouble, AppDelegate.ListRepairTrouble);
            }
        }

        void AssignRepairItems()
        {
            AssignComboBoxEvent(textItem, viewItem, AppDelegate.ListRepairItems);
            AssignComboBoxEvent(textTrouble, viewTrouble, AppDelegate.ListRepairTrouble);
            AssignComboBoxEvent(textOldCode, viewOldCode, AppDelegate.ListRepairAssistance);
            AssignComboBoxEvent(textNewCode, viewNewCode, AppDelegate.ListRepairAssistance);
        }
        void AssignComboBoxEvent(UITextField textField, UIPickerView pickerView, CascadeItems items)
        {
            ComboBox thisCombBox = null;
            textField.TouchDown += (sender, e) =>
            {
                thisCombBox = new ComboBox(textField, pickerView, items);
            };
            textField.TouchUpInside += (sender, e) =>
            {
                if (thisCombBox.showFlag)
                    thisCombBox.ComboBoxHide();
                else
                    thisCombBox.ComboBoxShow();
            };
        }

        void SetArray()
        {

        }

        #region 表单附加方法
        void setViewBorder(UIView view)
        {
            CommonFiles.AddBorder(view);
        }


        void assignButtonScanEvent(MobileBarcodeScanner scanner, UIButton button, UITextField text)
        {
            button.TouchUpInside += (sender, e) =>
            {
                scanner.UseCustomOverlay = false;
                scanner.TopText = "请扫描设备条码";
                scanner.Scan().ContinueWith(t =>
                {
                    if (t.Result != null)
                    {
                        string strbarcode = t.Result.ToString();
                        var db = new DbAdapter();
                        var query = db.Check_batch(strbarcode.Length < 8 ? "" : strbarcode.Substring(8), AppDelegate.LINE_DATA, AppDelegate.VOICE_OPER, AppDelegate.GROUP_DATA, Login.Code);
                        if (query.Count > 0)
                        {
                            text.Text = strbarcode;
                            textItemCode.Text = query[0].ProdCode;
                        }
                        else
                        {
                            var alert = new UIAlertView("提示信息", "生产批次  非法录入", null, "确定");
                            alert.Show();
                        }
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            };
        }

        void assignScanEvent()
        {
            var scanner = new MobileBarcodeScanner(this.NavigationController);
            assignButtonScanEvent(scanner, btScan1, textInnerBarcode);
            assignButtonScanEvent(scanner, btScan2, textOutterBarcode);
        }

        void assignImageEvent()
        {
            imgInner.TouchUpInside += (sender, e) =>
            {
                TakePhoto(imgInner, 2);
            };
            imgOutter.TouchUpInside += (sender, e) =>
            {
                TakePhoto(imgOutter, 1);
            };
            imgRepair1.TouchUpInside += (sender, e) =>
            {
                TakePhoto(imgRepair1, 0);
            };
            imgRepair2.TouchUpInside += (sender, e) =>
            {
                TakePhoto(imgRepair2, 3);
            };
            imgOther1.TouchUpInside += (sender, e) =>
            {
                TakePhoto(imgOther1, 4);
            };
            imgOther2.TouchUpInside += (sender, e) =>
            {
                TakePhoto(imgOther2, 5);
            };
        }

        void DoTakePhotoTask()
        {
            Task t = Task.Factory.StartNew(()=> WaitMethod());
            t.ContinueWith(DoTakePhoto);

            t.Wait();
        }

        void WaitMethod()
        {
            Thread.Sleep(2000);
        }

        void DoTakePhoto(Task t)
        {
            this.BeginInvokeOnMainThread(delegate()
            {
                var picker = new UIImagePickerController();
                picker.SourceType = UIImagePickerControllerSourceType.Camera;
                picker.MediaTypes = UIImagePickerController.AvailableMediaTypes(UIImagePickerControllerSourceType.Camera);
                picker.AllowsEditing = true;
                picker.FinishedPickingMedia += (sender, e) => {
                    var img = e.Info[UIImagePickerController.OriginalImage] as UIImage;

                    var fd = enumImgPath.RepairTrade.GetDesc() + Login.Code;
                    if (!Directory.Exists(fd))
                    {
                        Directory.CreateDirectory(fd);
                    }

                    String fileName = "rp" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".jpg";
                    var fp = Path.Combine(fd, fileName);
                    ViewControllerUtil.SaveImage(img, fp);
                    _photoTaken(fp);
                    picker.DismissModalViewController(true);
                };
                picker.Canceled += (sender, e) => {
                    picker.DismissModalViewController(true);
                };
                this.PresentModalViewController(picker, true);
            });        
        }

        void TakePhoto(UIButton button,int imgIndex)
        {
            _photoTaken = path => SetFilePath(button, path, imgIndex);
            DoTakePhotoTask();
        }

        public void SetImagePath(int index, string path)
        {
            SetImg(index, path);
        }

        void SetFilePath(UIButton button, String path, int imgIndex)
        {
            SetImg(imgIndex, path);
        }
        #endregion

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btPost { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btScan1 { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btScan2 { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton imgInner { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton imgOther1 { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton imgOther2 { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton imgOutter { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton imgRepair1 { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton imgRepair2 { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIScrollView scrollView { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textInnerBarcode { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textItem { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textItemCode { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textNewCode { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textNewCompressorCode { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textOldCode { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textOldCompressorCode { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textOutterBarcode { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textRemark { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextField textTrouble { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIView view1 { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIView view2 { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (btPost != null)
            {
                btPost.Dispose();
                btPost = null;
            }
            if (btScan1 != null)
            {
                btScan1.Dispose();
                btScan1 = null;
            }
            if (btScan2 != null)
            {
                btScan2.Dispose();
                btScan2 = null;
            }
            if (imgInner != null)
            {
                imgInner.Dispose();
                imgInner = null;
            }
            if (imgOther1 != null)
            {
                imgOther1.Dispose();
                imgOther1 = null;
            }
            if (imgOther2 != null)
            {
                imgOther2.Dispose();
                imgOther2 = null;
            }
            if (imgOutter != null)
            {
                imgOutter.Dispose();
                imgOutter = null;
            }
            if (imgRepair1 != null)
            {
                imgRepair1.Dispose();
                imgRepair1 = null;
            }
            if (imgRepair2 != null)
            {
                imgRepair2.Dispose();
                imgRepair2 = null;
            }
            if (scrollView != null)
            {
                scrollView.Dispose();
                scrollView = null;
            }
            if (textInnerBarcode != null)
            {
                textInnerBarcode.Dispose();
                textInnerBarcode = null;
            }
            if (textItem != null)
            {
                textItem.Dispose();
                textItem = null;
            }
            if (textItemCode != null)
            {
                textItemCode.Dispose();
                textItemCode = null;
            }
            if (textNewCode != null)
            {
                textNewCode.Dispose();
                textNewCode = null;
            }
            if (textNewCompressorCode != null)
            {
                textNewCompressorCode.Dispose();
                textNewCompressorCode = null;
            }
            if (textOldCode != null)
            {
                textOldCode.Dispose();
                textOldCode = null;
            }
            if (textOldCompressorCode != null)
            {
                textOldCompressorCode.Dispose();
                textOldCompressorCode = null;
            }
            if (textOutterBarcode != null)
            {
                textOutterBarcode.Dispose();
                textOutterBarcode = null;
            }
            if (textRemark != null)
            {
                textRemark.Dispose();
                textRemark = null;
            }
            if (textTrouble != null)
            {
                textTrouble.Dispose();
                textTrouble = null;
            }
            if (view1 != null)
            {
                view1.Dispose();
                view1 = null;
            }
            if (view2 != null)
            {
                view2.Dispose();
                view2 = null;
            }
        }

        void OnBackToItem(object sender, EventArgs e)
        {
            BackToItem();
        }

        #region -- inner class --


        class myTextDelegate : UITextFieldDelegate
        {
        }
        class combTextDelegate : UITextFieldDelegate
        {
        }
        class BarCodeDelegate : UITextFieldDelegate
        {
        }

        #endregion
    }
}
