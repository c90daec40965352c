Ending 07
end()
