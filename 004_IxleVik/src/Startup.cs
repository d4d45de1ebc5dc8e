namespace IxleVik
{
	class Startup
	{
		public static void Main()
		{	
			ProductCollection	oColl;
			ProductManager oMgr = new ProductManager();
			oColl = oMgr.FindAllAppInstallations("FormulaOne;SomethingElse");
			oColl = oMgr.FindAllAppInstallations("");
			
			Product	oProd;
			oProd = oColl.FirstProduct();
			oProd = oColl.NextProduct();
			if(oProd==null)
				oProd = oColl.FirstProduct();

			if(oProd==null)
				return;

			// Writes through the product itself, so the record is saved without being added to
			// the manager; a product is written only with an InstallRoot.
			oProd = oMgr.CreateProduct("JoeTest",false);
			oProd.SetAttribute("InstallRoot",System.AppDomain.CurrentDomain.BaseDirectory);
			oProd.SetAttribute("ShoeSize","15");
			oProd.WriteProduct();
		}
	}
}
