using System;
using Foundation;
using UIKit;
using PelsaVo.DispatchApi;
using System.IO;
using System.Threading.Tasks;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Threading;

namespace PelsaVo
{
	[Register("AdviceViewController")]
	class AdviceViewController : UIViewController
	{
		public override void DidReceiveMemoryWarning()
		{
			// Releases the view if it doesn't have a superview.
			base.DidReceiveMemoryWarning();
			
			// Release any cached data, images, etc that aren't in use.
		}
        public override void ViewDidLoad()
        {
            base.ViewDidLoad();
            SetAdvicePost();
        }

        private void SetAdvicePost()
        {
            this.View.BackgroundColor = UIColor.White;

            text.Delegate = new TextViewDele();

            btTip.TouchUpInside += (sender, e) =>
            {
                var alert = UIAlertController.Create("提示信息", "测试功能", UIAlertControllerStyle.Alert);
                alert.AddAction(UIAlertAction.Create("确定", UIAlertActionStyle.Default, null));
                PresentViewController(alert, true, null);
            };
            btAdvice.TouchUpInside += (sender, e) =>
            {
                if(String.IsNullOrWhiteSpace(text.Text))
                {
                    var alert = UIAlertController.Create("提示","内容不可为空",UIAlertControllerStyle.Alert);
                    alert.AddAction(UIAlertAction.Create("OK",UIAlertActionStyle.Default,null));
                    PresentViewController(alert,true,null);
                    return;
                }

                AdvicePara data = new AdvicePara();
                data.Code = Preferences.UserID;
                data.Content = text.Text;
                data.ImgPath = new string[] { Preferences.advPath1, Preferences.advPath2 };

                App.Task.DoAddAdvice(data, OnAdviceAdded);
            };
            btCancel.TouchUpInside += (sender, e) =>
            {
                BackToSettingView();
            };
            btImg1.TouchUpInside += (sender, e) =>
            {
                ChoosePhoto(btImg1);
            };
            btImg2.TouchUpInside += (sender, e) =>
            {
                ChoosePhoto(btImg2);
            };
            this.NavigationItem.HidesBackButton = true;
        }

        private void SetImagePicker(UIButton bt,int imgIndex)
        {
            if (Preferences.advPath1 != "" && Preferences.advPath2 == "")
            {
                var foldPath = enumImgPath.AdviceToday.GetDesc();
                var filePath = foldPath + "adv1.jpg";
                if (File.Exists(filePath))
                {
                    using (var imgPicker = new UIImagePickerController
                    {
                        SourceType = UIImagePickerControllerSourceType.SavedPhotosAlbum,
                        AllowsEditing = true
                    })
                    {
                        imgPicker.FinishedPickingMedia += (sender, e) =>
                        {
                            SetFileItem(filePath);
                            this.DismissModalViewController(true);
                        };

                        imgPicker.Canceled += (sender, e) =>
                        {
                            this.DismissModalViewController(true);
                        };

                        this.PresentModalViewController(imgPicker, true);
                    }
                }

            }
            else if (Preferences.advPath2 != "" && Preferences.advPath1 == "")
            {
                    var foldPath = enumImgPath.AdviceToday.GetDesc();
                    var filePath = foldPath + "adv2.jpg";
                    if (File.Exists(filePath))
                    {
                        using (var imgPicker = new UIImagePickerController
                        {
                            SourceType = UIImagePickerControllerSourceType.SavedPhotosAlbum,
                            AllowsEditing = true
                        })
                        {
                            imgPicker.FinishedPickingMedia += (sender, e) =>
                            {
                                SetFileItem(filePath);
                                this.DismissModalViewController(true);
                            };

                            imgPicker.Canceled += (sender, e) =>
                            {
                                this.DismissModalViewController(true);
                            };

                            this.PresentModalViewController(imgPicker, true);
                        }
                    }
            }
            else
            {
                var fd = enumImgPath.AdviceToday.GetDesc();
                String fileName = "adv" + imgIndex + ".jpg";
                var fp = fd + fileName;

                if (File.Exists(fp))
                {
                    using (var imgPicker = new UIImagePickerController
                    {
                        SourceType = UIImagePickerControllerSourceType.SavedPhotosAlbum,
                        AllowsEditing = true
                    })
                    {
                        imgPicker.FinishedPickingMedia += (sender, e) =>
                        {
                            SetFileItem(fp);
                            this.DismissModalViewController(true);
                        };

                        imgPicker.Canceled += (sender, e) =>
                        {
                            this.DismissModalViewController(true);
                        };

                        this.PresentModalViewController(imgPicker, true);
                    }
                }
            }

        }

        /// <summary>
        /// 创建拍照线程
        /// </summary>
        private void DoGetPhotoTask()
        {
            Task t = Task.Factory.StartNew(() => WaitMethod());
            t.ContinueWith(DoGetPhoto);
            t.Wait();
        }

        /// <summary>
        ///拍照线程内部方法
        /// </summary>
        private void WaitMethod()
        {
            Thread.Sleep(2000);
        }

        /// <summary>
        /// 调用拍照事件
        /// </summary>
        /// <param name="t"></param>
        private void DoGetPhoto(Task t)
        {
            this.BeginInvokeOnMainThread(delegate()
            {
                var picker = new UIImagePickerController();
                picker.SourceType = UIImagePickerControllerSourceType.Camera;
                picker.MediaTypes = UIImagePickerController.AvailableMediaTypes(UIImagePickerControllerSourceType.Camera);
                picker.AllowsEditing = true;
                picker.FinishedPickingMedia += (sender, e) =>
                {
                    var img = e.Info[UIImagePickerController.OriginalImage] as UIImage;
                    SaveImageItem(img);

                    picker.DismissModalViewController(true);
                };
                picker.Canceled += (sender, e) =>
                {
                    picker.DismissModalViewController(true);
                };

                this.PresentModalViewController(picker, true);
            });
        }

        private void ChoosePhoto(UIButton bt)
        {
            var alert = UIAlertController.Create("选择图片", null, UIAlertControllerStyle.Alert);
            alert.AddAction(UIAlertAction.Create("拍照", UIAlertActionStyle.Default, action => TakePhoto(bt)));
            alert.AddAction(UIAlertAction.Create("从相册选择", UIAlertActionStyle.Default, action => PickerPhoto(bt)));
            alert.AddAction(UIAlertAction.Create("取消", UIAlertActionStyle.Cancel, null));
            PresentViewController(alert, true, null);
        }

        private void TakePhoto(UIButton bt)
        {
            if (Preferences.advPath2 == "")
            {
                var filePath = Preferences.advPath1;
                if (filePath == "" || File.Exists(filePath))
                {
                    DoGetPhotoTask();
                }
            }
            else if (Preferences.advPath2 != "" && Preferences.advPath1 == "")
            {
                var filePath = Preferences.advPath2;
                if (File.Exists(filePath))
                {
                    DoGetPhotoTask();
                }
            }
        }

        private void SetFileItem(string path)
        {
            if (Preferences.advPath1 == "" && Preferences.advPath2 == "")
            {
                Preferences.advPath1 = path;
            }
            else if (Preferences.advPath1 != "" && Preferences.advPath2 == "")
            {
                Preferences.advPath2 = path;
            }

        }

        /// <summary>
        /// Saves the picture in today's advice folder and keeps its path.
        /// </summary>
        private void SaveImageItem(UIImage img)
        {
            var fd = enumImgPath.AdviceToday.GetDesc();
            if (!Directory.Exists(fd))
            {
                Directory.CreateDirectory(fd);
            }
            String fileName = "rp" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".jpg";
            var fp = fd + fileName;
            ViewControllerUtil.SaveImage(img, fp);
            SetFileItem(fp);
        }

        /// <summary>
        /// Opens the album; the picked picture is saved like a camera photo.
        /// </summary>
        private void DoPickPhoto()
        {
            var imgPicker = new UIImagePickerController
            {
                SourceType = UIImagePickerControllerSourceType.SavedPhotosAlbum,
                AllowsEditing = true
            };
            imgPicker.FinishedPickingMedia += (sender, e) =>
            {
                SaveImageItem(e.Info[UIImagePickerController.OriginalImage] as UIImage);
                this.DismissModalViewController(true);
            };

            imgPicker.Canceled += (sender, e) =>
            {
                this.DismissModalViewController(true);
            };

            this.PresentModalViewController(imgPicker, true);
        }

        private void PickerPhoto(UIButton bt)
        {
            if (Preferences.advPath2 == "")
            {
                var filePath = Preferences.advPath1;
                if (filePath == "" || File.Exists(filePath))
                {
                    DoPickPhoto();
                }

            }
            else if (Preferences.advPath2 != "" && Preferences.advPath1 == "")
            {
                var filePath = Preferences.advPath2;
                if (File.Exists(filePath))
                {
                    DoPickPhoto();
                }
            }
        }
        private void BackToSettingView()
        {
            var sb = UIStoryboard.FromName("Main", null);
            var view = sb.InstantiateViewController("AboutViewController");
            var root = sb.InstantiateViewController("IndexTabBarController");
            ViewControllerUtil.ChangeRoot(root, view);
        }
        private void CloseKeyBoard()
        {
            View.EndEditing(true);
        }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btAdvice { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btCancel { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btImg1 { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btImg2 { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UIButton btTip { get; set; }

        [Outlet]
        [GeneratedCode("iOS Designer", "1.0")]
        UITextView text { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (btAdvice != null)
            {
                btAdvice.Dispose();
                btAdvice = null;
            }
            if (btCancel != null)
            {
                btCancel.Dispose();
                btCancel = null;
            }
            if (btImg1 != null)
            {
                btImg1.Dispose();
                btImg1 = null;
            }
            if (btImg2 != null)
            {
                btImg2.Dispose();
                btImg2 = null;
            }
            if (btTip != null)
            {
                btTip.Dispose();
                btTip = null;
            }
            if (text != null)
            {
                text.Dispose();
                text = null;
            }
        }

        void OnBackToSetting(object sender, EventArgs e)
        {
            BackToSettingView();
        }

        private void OnExitConfirmed(object sender, EventArgs e)
        {
            CloseKeyBoard();
            BackToSettingView();
        }

        private void OnStayConfirmed(object sender, EventArgs e)
        {
            CloseKeyBoard();
            BackToSettingView();
        }
        private void OnAdviceAdded(bool success, String message)
        {
            var alert = new UIAlertView("提示信息", message, null, "确定");

            if (success)
            {
                alert.AddButton("直接退出");
                alert.Clicked += (asender, ae) =>
                {
                    if (ae.ButtonIndex == 0)
                    {
                        Preferences.advMes = "";
                        Preferences.advPath1 = "";
                        Preferences.advPath2 = "";
                        this.DismissModalViewController(true);
                        OnExitConfirmed(asender, ae);
                    }
                    else
                    {
                        this.DismissModalViewController(true);
                        OnStayConfirmed(asender, ae);
                    }
                };
            }
            alert.Show();            

        }

		#region -- inner class --

        class TextViewDele : UITextViewDelegate
        {
            public override void EditingEnded(UITextView textView)
            {
                if (textView.Text != "")
                {
                    Preferences.advMes = textView.Text;
                }
            }
        }


		#endregion
	}
}
