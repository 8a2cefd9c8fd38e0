/*
 * Builds a per-instance snapshot of the build settings held in the static members of
 * AMBuildParamsInside, copying each value once at construction. The language list gets its own
 * array, so swapping its entries on this object leaves the static source unchanged.
 */
using System;
using System.Collections.Generic;
using AMConfigsParser;

namespace AMConfigsParser
{
		public class AMBuildParams
		{
				
				public string bundle;
				public string innerID;
				public string platform;
				public string[] language;
				public string payment;
				public bool unlock;
				public bool hasBanner;
				public string build_type;
				public bool _loaded;

				/// <summary>
				/// Initializes a new instance of the <see cref="AMConfigsParser.AMBuildParams"/> class. 
				/// </summary>
				public AMBuildParams ()
				{
                        bundle = AMBuildParamsInside.bundle  ;
                    
						innerID = AMBuildParamsInside.innerID  ;
                        
						platform = AMBuildParamsInside.platform  ;
                        

                        // A null or empty source list both yield a zero-length array, so language
                        // is never null after construction.
                        if ((AMBuildParamsInside.language != null) && (AMBuildParamsInside.language.Length > 0) ) {
                            language = new string[AMBuildParamsInside.language.Length];
                            AMBuildParamsInside.language.CopyTo (this.language, 0);
                        } else { 
								
						    language = new string[0];
                        
                        }

						payment = AMBuildParamsInside.payment  ;
                        
						unlock = AMBuildParamsInside.unlock;

					
						hasBanner = AMBuildParamsInside.hasBanner;
                       
						build_type = AMBuildParamsInside.build_type  ;
                       
					    // This copies the loaded flag as it stood at construction and does not
					    // track later changes.
					    _loaded = AMBuildParamsInside._loaded; 
                        
				}
  
		}
}
