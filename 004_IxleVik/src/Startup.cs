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

			// Sets no InstallRoot and writes through the product itself, so the record is saved
			// without being added to the manager.
			oProd = oMgr.CreateProduct("JoeTest",false);
			oProd.SetAttribute("ShoeSize","15");
			oProd.WriteProduct();
		}
	}
}
