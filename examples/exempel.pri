1 1 
Exempel produktionsfil~3 2 
0~21 1 
7~21 2 
1~34 2 
0000000000~35 2 
12345678~120 1 
Exempelskiftet~