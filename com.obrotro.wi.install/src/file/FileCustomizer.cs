namespace com.obrotro.wi.install.file
{
	using System;
	using java.io;
	using java.lang;
    using java.util;
	using com.obrotro.wi.util;
    
    /// <summary> 
	/// This class takes in a file, customizes it as required and writes it out.
	/// </summary>
    public class FileCustomizer
    {
	    private System.String inFileName;
	    private System.String outFileName;
	    private System.String inputEncoding;
	    private System.String outputEncoding;
	    private FileCustomization[] customizations;
		
	    /// <summary>
	    /// No arguments are validated here. Errors show up when customize() is called.
	    /// </summary>
	    public FileCustomizer(System.String inFileName,
		    System.String outFileName,
		    System.String inputEncoding,
		    System.String outputEncoding,
		    FileCustomization[] customizations)
	    {
		    this.inFileName = inFileName;
		    this.outFileName = outFileName;
		    this.inputEncoding = inputEncoding;
		    this.outputEncoding = outputEncoding;
		    this.customizations = customizations;
	    }
		
		
	    /// <summary> Performs the customizations and writes out the new file.
	    /// </summary>
	    /// <throws>  IOException If errors occur while reading or writing </throws>
	    public virtual void  customize()
	    {
		    InputStreamReader br = null; // buffer reader used to read
		    OutputStreamWriter fw = null; // Writer to write the output file
		    try
		    {
			    InputStream iss = new FileInputStream(inFileName);
			    br = StreamRWFactory.getInputStreamReader(iss, inputEncoding);
			    StringBuffer sb = new StringBuffer();
			    // The whole file is read into memory, and the customizations then run once over
			    // the full text rather than line by line.
			    char[] cbuf = new char[32768];
			    int count;
			    while ((count = br.read(cbuf)) != - 1)
				    sb.append(cbuf, 0, count);
			
			    System.String line = sb.ToString();
				
			    // Customizations run in array order, each receiving the previous result.
			    for (int line_no = 0; line_no < customizations.Length; line_no++)
			    {
				    line = customizations[line_no].performCustomization(line);
			    }
				
			    File outFile = new File(outFileName);
			    // An existing output file is removed first so that the content is written fresh.
			    // If the input and output paths are the same, the input has already been fully
			    // read by this point.
			    if (outFile.exists())
				    outFile.delete();
			    FileOutputStream os = new FileOutputStream(outFile);
			    fw = StreamRWFactory.getOutputStreamWriter(os, outputEncoding);
			    fw.write(line, 0, line.Length);
			    fw.flush();
		    }
		    finally
		    {
			    // Close errors are ignored. An exception from reading or writing still propagates.
			    try
			    {
				    if (br != null)
					    br.close();
			    }
			    catch (IOException e)
			    {
			    }
				
			    try
			    {
				    if (fw != null)
					    fw.close();
			    }
			    catch (IOException e)
			    {
			    }
		    }
	    }
    }
}
