namespace CabineTRACK.CALVENEX.RGStation {
    using System;
    
    
    public partial class frmOptions : System.Windows.Forms.Form {
        
        private void checkboxOption_CheckedChanged(object sender, global::System.EventArgs e) {
            if (dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.nsualCT6S6(292)) {
                global::System.Windows.Forms.CheckBox val = sender as global::System.Windows.Forms.CheckBox;
                if (val != null) {
                    val.Image = ((global::System.Drawing.Image)((val.Checked ? global::CabineTRACK.CALVENEX.RGStation.Properties.Resources.CheckSmall : global::CabineTRACK.CALVENEX.RGStation.Properties.Resources.DeleteSmall)));
                    string text = val.Tag as string;
                    if (((text != null) 
                                && (text == dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(1388)))) {
                        this.wft5O7kGQV.Enabled = val.Checked;
                    }
                    else if (((text != null) 
                                && (text == dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(4260)))) {
                        this.xqJ5U2m1lW.Enabled = val.Checked;
                    }
                    else if (((text != null) 
                                && (text == dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(4266)))) {
                        this.nLM5hXsGQE.Enabled = val.Checked;
                    }
                    else if (((text != null) 
                                && (text == dl4pTOyHsMQbSo8Rxd.bymALRf1lpiBkvXQPs.lRtaW9Zmr1(4272)))) {
                        this.DBy5A2mF6R.Enabled = val.Checked;
                    }
                }
            }
        }
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (fdgYaC02Ao != null))) {
                fdgYaC02Ao.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
